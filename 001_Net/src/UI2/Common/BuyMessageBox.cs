using Common.Types;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Common
{
    /// <summary>
    /// A popup offering to pay a price; each call of OnShow opens a new one, which stays until
    /// OnReqestDestroy.
    /// </summary>
    public class BuyMessageBox : MonoBehaviour
    {
        private Text _title;
        private Text _message;

        public static BuyMessageBox OnShow()
        {
            var box = new GameObject("BuyMessageBox").AddComponent<BuyMessageBox>();
            box._title = box.NewChild("Title").AddComponent<Text>();
            box._message = box.NewChild("Message").AddComponent<Text>();
            return box;
        }

        /// <summary>
        /// A button showing the price, named after the way it is paid.
        /// </summary>
        public Button AddButton(string price, PaymentType type)
        {
            var button = NewChild(type.ToString()).AddComponent<Button>();
            button.gameObject.AddComponent<Text>().text = price;
            return button;
        }

        public void OnSetMessage(string title, string message)
        {
            _title.text = title;
            _message.text = message;
        }

        public void OnReqestDestroy()
        {
            Destroy(gameObject);
        }

        private GameObject NewChild(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(transform, false);
            return child;
        }
    }
}
