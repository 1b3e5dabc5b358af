using UnityEngine;

/// <summary>
/// A fill scaled along x from 0 to 1 that moves toward the value set at a steady speed.
/// </summary>
public class AnimatedProgressBar : MonoBehaviour
{
    private const float FullBarsPerSecond = 2f;

    private float _target;

    public void Set(float value)
    {
        _target = value;
    }

    public void ForceSet(float value)
    {
        _target = value;
        Show(value);
    }

    private void Update()
    {
        var current = transform.localScale.x;
        var step = FullBarsPerSecond * Time.deltaTime;
        Show(Mathf.Abs(_target - current) <= step ? _target : current + (_target > current ? step : -step));
    }

    private void Show(float value)
    {
        transform.localScale = new Vector3(value, 1f, 1f);
    }
}
