/*
 * Puts this object's direct children in a random sibling order on Start and on every Reset call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class RandomChild : MonoBehaviour
{
    public static RandomChild instance;
    public List<Transform> children = new List<Transform>();
    public Image[] images;


    private void Awake()
    {
        instance = this;
    }

    void Start()
    {        
        Reset();
    }
    public void Reset()
    {       
        // Each call appends to the existing list without clearing it.
        foreach (Transform child in transform)
        {
            if (child != this.transform)
            {
                children.Add(child);
            }
        }
        // Sorting by a fresh Guid per item gives a random order. Setting sibling index i in
        // sequence then places items[i] at position i, so [C, A, B] becomes C first.
        Transform[] items = children.OrderBy(x => Guid.NewGuid()).ToArray();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].SetSiblingIndex(i);
        }
    }
}
