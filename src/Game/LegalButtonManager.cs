/*
 * Sets up a list of link buttons at Start. Each entry writes its label, then either hides itself
 * when the label or the link is empty, or subscribes so that submitting the button opens the link
 * with Application.OpenURL.
 */
using System;
using System.Collections.Generic;
using Fenralor.Utils;
using UnityEngine;

namespace Game
{
    [Serializable]
    public class LinkButtonInfo
    {
        public UIElement element;
        public SerializedString text;
        public SerializedString link;

        public FenralorButton Button { get { return this.element.Get<FenralorButton>("button"); } }

        public void Initialize()
        {
            this.element.Get<UIElementTextSetting>("text").SetData(this.text);
            // Both the text and the link must be non-empty. An entry missing either is deactivated
            // and never subscribed.
            if (string.IsNullOrEmpty(this.text.value.Value) || string.IsNullOrEmpty(this.link.value.Value))
            {
                this.element.gameObject.SetActive(false);
            }
            else
            {
                this.element.Get<FenralorButton>().SubscribeToSubmit(this.OnClick);
            }
        }

        void OnClick()
        {
            // Trim strips surrounding whitespace from the stored link before opening it.
            Application.OpenURL(this.link.value.Value.Trim());
        }
    }

    public class LegalButtonManager : MonoBehaviour
    {
        [SerializeField]
        List<LinkButtonInfo> buttons;

        public void Start()
        {
            foreach (LinkButtonInfo b in this.buttons)
            {
                b.Initialize();
            }
        }
    }
}
