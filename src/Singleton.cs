using UnityEngine;

/// <summary>
/// Base of the managers: Instance is the live one, found in the scene or created when none is.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<T>();
                if (m_Instance == null)
                {
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return m_Instance;
        }
    }

    protected void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this as T;
        }
        OnAwake();
    }

    protected virtual void OnAwake()
    {
    }
}
