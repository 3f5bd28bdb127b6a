using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns copies of its prefabs by name and pools them: a despawned object is deactivated and
/// reused by the next spawn of that name. Copies are children of the factory's object.
/// </summary>
public class ObjectFactory : Singleton<ObjectFactory>
{
    [Header("Prefabs, spawned by name")]
    public GameObject[] prefabs;

    private readonly Dictionary<string, Stack<Transform>> m_Pools = new Dictionary<string, Stack<Transform>>();

    public static Transform Spawn(string name)
    {
        return Instance.DoSpawn(name);
    }

    public static Entity SpawnEntity(string name)
    {
        return Spawn(name).GetComponent<Entity>();
    }

    public static void Despawn(Transform trans)
    {
        Instance.DoDespawn(trans);
    }

    public Bullet SpawnBullet(string name)
    {
        return DoSpawn(name).GetComponent<Bullet>();
    }

    Transform DoSpawn(string name)
    {
        Stack<Transform> pool;
        if (m_Pools.TryGetValue(name, out pool) && pool.Count > 0)
        {
            Transform pooled = pool.Pop();
            pooled.gameObject.SetActive(true);
            return pooled;
        }

        foreach (GameObject prefab in prefabs)
        {
            if (prefab.name == name)
            {
                Transform trans = Instantiate(prefab).transform;
                // The pool is found again by this name.
                trans.name = name;
                trans.SetParent(transform);
                return trans;
            }
        }
        Debug.LogError("ObjectFactory: no prefab named " + name);
        return null;
    }

    void DoDespawn(Transform trans)
    {
        // Two contacts in one frame may despawn an object twice; it is pooled once.
        if (!trans.gameObject.activeSelf)
        {
            return;
        }
        trans.gameObject.SetActive(false);

        Stack<Transform> pool;
        if (!m_Pools.TryGetValue(trans.name, out pool))
        {
            pool = new Stack<Transform>();
            m_Pools[trans.name] = pool;
        }
        pool.Push(trans);
    }
}
