using UnityEngine;
using UnityEngine.UI;

public class SimpleLevelManager : ALRORIOSingleton<SimpleLevelManager>
{
    // This script stores all the 3D scene objects which are used as levels. 
    public GameObject[] levels;
}
