/*
 * Holds the three serialized Text fields of a craft button.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftButton : MonoBehaviour
{
    [SerializeField] public Text Title;
    [SerializeField] public Text ElixirTextField;
    [SerializeField] public Text BatteryTextField;
}
