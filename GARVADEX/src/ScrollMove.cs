/*
 * While the pointer is over this object, the mouse wheel moves the child scrollbar named
 * "Scrollbar Vertical", or "Scrollbar Horizontal" when there is no vertical one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚轮滚动
/// </summary>
public class ScrollMove : MouseEnterUI
{
    [SerializeField]
    private float Speed = 100;
    private Scrollbar Scrollbar;

    private void Start()
    {
        if (transform.Find("Scrollbar Vertical")!=null)
        {
            Scrollbar = transform.Find("Scrollbar Vertical").GetComponent<Scrollbar>();
        }
        else
        {
            Scrollbar = transform.Find("Scrollbar Horizontal").GetComponent<Scrollbar>();
        }
    }
    private void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0 && IsEnter)
        {
            if (Scrollbar==null)
            {
                return;
            }
            // Dividing by 1/size scales each step by the handle size. Example: wheel 0.1,
            // deltaTime 0.02, Speed 100 and size 0.5 give 0.2/2, which adds 0.1.
            Scrollbar.value += Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * Speed/(1/Scrollbar.size);
        }
    }
}
