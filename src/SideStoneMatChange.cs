/*
 * After yielding one frame, replaces the mesh renderer's material array with the forest, desert or
 * snow set, chosen by GameConstant.area 0, 1 or 2. Any other area value keeps the current
 * materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SideStoneMatChange : MonoBehaviour
{
    Material[] mats;
    public Material[] forest;
    public Material[] desert;
    public Material[] snow;
    IEnumerator MaterialChange()
    {
        // A zero-second wait still yields until the next frame, so the swap happens after Awake
        // rather than during it.
        yield return new WaitForSeconds(0f);
        mats = GetComponent<MeshRenderer>().materials;
        if (GameConstant.area == 0)
        {
            GetComponent<MeshRenderer>().materials = forest;
        }
        if (GameConstant.area == 1)
        {
            GetComponent<MeshRenderer>().materials = desert;
        }
        if (GameConstant.area == 2)
        {
            GetComponent<MeshRenderer>().materials = snow;
        }
    }
    void Awake()
    {
        StartCoroutine(MaterialChange());
    }
}
