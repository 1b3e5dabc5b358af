/*
 * On Awake it listens to the Toggle on the same GameObject, showing Menu and hiding Panel when on,
 * and the reverse when off.
 */
using UnityEngine.UI;
using UnityEngine;

public class SwitchPanels : MonoBehaviour
{
    public GameObject Menu;
    public GameObject Panel;

    private void Awake()
    {
        var myToggle = GetComponent<Toggle>();
        myToggle.onValueChanged.AddListener(OnToggleClick);
    }

    public void OnToggleClick(bool isActive)
    {
        Menu.SetActive(isActive);
        Panel.SetActive(!isActive);
    }
}
