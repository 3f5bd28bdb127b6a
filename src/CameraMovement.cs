using UnityEngine;

/// <summary>
/// The game camera; StageClear moves, turns and zooms it.
/// </summary>
public class CameraMovement : MonoBehaviour
{
    private Camera m_Camera;

    public float Zoom
    {
        get { return m_Camera.orthographicSize; }
        set { m_Camera.orthographicSize = value; }
    }

    void Awake()
    {
        m_Camera = GetComponent<Camera>();
    }
}
