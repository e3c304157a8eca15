/*
 * A single screen tooltip shared by every trigger. Awake records the instance, falls back to a
 * child Text and hides the object. Instance searches the scene only if Awake has not run.
 */
using UnityEngine;

/// <summary>
/// Hover tooltip item
/// </summary>
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/Bound Tooltip/Tooltip Item")]
    public class BoundTooltipItem : MonoBehaviour
    {
        public Text TooltipText;
        public Vector3 ToolTipOffset;

        static BoundTooltipItem instance;

        public bool IsActive { get { return gameObject.activeSelf; } }

        void Awake()
        {
            instance = this;

            if (!TooltipText)
            {
                TooltipText = GetComponentInChildren<Text>();
            }

            HideTooltip();
        }

        public void ShowTooltip(string text, Vector3 pos)
        {
            // The text is written only when it changes.
            if (TooltipText.text != text)
            {
                TooltipText.text = text;
                
            }

            transform.position = pos + ToolTipOffset;

            gameObject.SetActive(true);
        }

        public void HideTooltip()
        {
            gameObject.SetActive(false);
        }

        public static BoundTooltipItem Instance
        {
            get
            {
                if (instance == null)
                    instance = GameObject.FindObjectOfType<BoundTooltipItem>();

                return instance;
            }
        }
    }
}
