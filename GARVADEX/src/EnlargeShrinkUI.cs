/*
 * Tweens the object's scale up to startScale times MaxScale when the pointer enters, and back to
 * startScale when it leaves, each over Timer seconds.
 */
using DG.Tweening;
using UnityEngine;


/// <summary>
/// 放大缩小UI
/// </summary>
public class EnlargeShrinkUI : MouseEnterUI
{
    private Vector3 startScale = Vector3.one;
    [SerializeField]
    private float MaxScale = 1.1f;
    private float Timer = 0.1f;

    private void Awake()
    {
        // A zero x scale would make the enlarged target zero as well, so in that case the default
        // scale of one is kept as the base.
        if (transform.localScale.x!=0)
        {
            startScale = transform.localScale;
        }
    }

    protected override void Enter()
    {
        transform.DOScale(startScale*MaxScale, Timer);
    }

    protected override void Exit()
    {
        transform.DOScale(startScale, Timer);
    }

}
