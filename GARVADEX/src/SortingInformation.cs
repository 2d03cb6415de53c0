using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The draggable item of the sorting exercise; SortingInformationIn copies its picture.
/// </summary>
public class SortingInformation : MonoBehaviour
{
    /// <summary>
    /// The item's picture.
    /// </summary>
    public Image sprite;
}
