/*
 * A single shared popup creates its title and message texts in Init and starts hidden. Callers add
 * buttons, then Open fills the texts and shows it. A click destroys every button under the box and
 * hides it before running the caller's action. An action may therefore add buttons and open the
 * box again, and those new buttons stay.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Utility;

namespace UI2.Common
{
    /// <summary>
    /// A popup with a title, a message and the buttons added before it opens; any button closes it
    /// and then runs its action.
    /// </summary>
    public class MessageBox : SingletonMonoBehaviour<MessageBox>
    {
        public enum ColorType
        {
            Blue,
            Red
        }

        private Text _title;
        private Text _message;

        /// <summary>
        /// Init must run before Open, which writes to the texts it creates here.
        /// </summary>
        public override void Init()
        {
            _title = NewChild("Title").AddComponent<Text>();
            _message = NewChild("Message").AddComponent<Text>();
            gameObject.SetActive(false);
        }

        public void AddButton(string text, Action onClick, ColorType color)
        {
            var button = NewChild("Button").AddComponent<Button>();
            button.gameObject.AddComponent<Text>().text = text;
            button.onClick.AddListener(() =>
            {
                Close();
                onClick?.Invoke();
            });
        }

        public void Open(string title, string message)
        {
            _title.text = title;
            _message.text = message;
            gameObject.SetActive(true);
        }

        private void Close()
        {
            // The buttons are collected before any click action runs, so buttons that the action
            // adds are not in this list.
            foreach (var button in GetComponentsInChildren<Button>())
            {
                Destroy(button.gameObject);
            }
            gameObject.SetActive(false);
        }

        private GameObject NewChild(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(transform, false);
            return child;
        }
    }
}
