/*
 * Shows the Resources sprite "TEST/" plus this object's name in the first Image found on this
 * object or its children.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadImage_shipin : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("TEST/" + name);
    }
}
