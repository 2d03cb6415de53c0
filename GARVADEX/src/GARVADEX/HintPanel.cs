using System;
using UnityEngine;
using UnityEngine.UI;

namespace GARVADEX
{
    /// <summary>
    /// Hint dialog with Yes and No buttons; each hides the panel, then runs its callback. It starts
    /// hidden.
    /// </summary>
    public class HintPanel : MonoBehaviour
    {
        /// <summary>
        /// The panel that woke last.
        /// </summary>
        public static HintPanel instance;

        [SerializeField] private Text txtTitle;
        [SerializeField] private Text txtContent;
        [SerializeField] private Button btnYes;
        [SerializeField] private Button btnNo;

        private Action yesCallBack;
        private Action noCallBack;

        private void Awake()
        {
            instance = this;
            // Wired here: Start would not run while the panel is hidden.
            btnYes.onClick.AddListener(() => Close(yesCallBack));
            btnNo.onClick.AddListener(() => Close(noCallBack));
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows title and content; Yes will run yesCallBack, No noCallBack.
        /// </summary>
        public void HintPanelMsg(string content, Action yesCallBack = null, Action noCallBack = null, string title = "提示")
        {
            txtTitle.text = title;
            txtContent.text = content;
            this.yesCallBack = yesCallBack;
            this.noCallBack = noCallBack;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides first, so a callback may show the next hint.
        /// </summary>
        private void Close(Action callBack)
        {
            gameObject.SetActive(false);
            callBack?.Invoke();
        }
    }
}
