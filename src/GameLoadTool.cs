using UnityEngine;

/// <summary>
/// Loads a prefab from Resources and instantiates it under a parent. Local keeps the prefab's local
/// position, rotation and scale; Non resets them.
/// </summary>
public static class GameLoadTool
{
    public enum TransStayOption
    {
        Non,
        Local,
    }

    public static T Instantiate<T>(string path, Transform parent, TransStayOption option = TransStayOption.Local) where T : Component
    {
        return Instantiate(path, parent, option).GetComponent<T>();
    }

    public static GameObject Instantiate(string path, Transform parent, TransStayOption option = TransStayOption.Local)
    {
        var obj = Object.Instantiate(Resources.Load<GameObject>(path), parent);
        if (option == TransStayOption.Non)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
        return obj;
    }
}
