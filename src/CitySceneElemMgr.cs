/*
 * Holds an inspector-assigned array of prefabs; this class does nothing else with it.
 */
using UnityEngine;


public class CitySceneElemMgr:MonoBehaviour
{
    public GameObject[] arrPrefab;

}
