using UnityEngine;
using PELDENOR.GameFacde;

/// <summary>
/// 预制体对象池类(挂载在基座上)
/// </summary>
public class PrefabsPool : MonoBehaviour
{
    public NWAction<GameObject> UWASpwan;
    public NWAction<GameObject> UWADespwan;
    public NWAction<GameObject> InfoSpwan;
    public NWAction<GameObject> InfoDespwan;
    // Use this for initialization
    void Start()
    {
        // Both prefabs load from Resources and are registered under the keys "uwa" and "info".
        GameObject go = Resources.Load<GameObject>("Prefabs/c06");
        GameObject InfoUI = Resources.Load<GameObject>("Prefabs/Info");


        UWASpwan = OnUWASpwan;

        Facde.M_ObjectPool.RegisterSpawnPool("uwa", go, UWASpwan, UWADespwan);
        Facde.M_ObjectPool.RegisterSpawnPool("info", InfoUI, InfoSpwan, InfoDespwan);

    }
    public void OnUWASpwan(GameObject obj)
    {
        // Only a child "2" still using the default material instance gets a new material, so a
        // material set on the prefab is kept and none is made for nothing.
        if (obj.transform.Find("2").GetComponent<Renderer>().material.name == "Default-Material (Instance)")
        {
            Material _material = new Material(Shader.Find("Hidden/AlphaSelfIllum"));
            Debug.Log(_material);
            obj.transform.Find("2").GetComponent<Renderer>().material = _material;
        }

        UWAEntity entity = obj.GetComponent<UWAEntity>();
        // Spawned drones start with a black light.
        entity.CurrentColor = Color.black;

    }
}
