/*
 * Gives each type T a lazily found, cached instance; the search includes inactive objects and
 * repeats while none has been found.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;

    public static T instance
    {
        get
        {
            if (m_instance == null)
                m_instance = FindObjectOfType<T>(true);
            return m_instance;
        }
    }
}
