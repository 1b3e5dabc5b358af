/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Effect;

public class TimeController : MonoBehaviour
{
}
