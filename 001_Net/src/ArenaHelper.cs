using Cameras;
using UnityEngine;

/// <summary>
/// Arena positions shared by the actors.
/// </summary>
public static class ArenaHelper
{
    /// <summary>
    /// The ground point under the bottom centre of the active camera's view, where a drag for a
    /// shot is shown.
    /// </summary>
    public static Vector3 GetOrderByyShotDraggablePosition()
    {
        var ray = CameraManager.Instance.GetActiveCamera().ScreenPointToRay(new Vector3(Screen.width / 2f, 0f, 0f));
        return ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
    }
}
