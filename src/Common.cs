/*
 * Holds player health in static fields shared across scenes; init fills playerHp from playerMaxhp
 * only on its first call in the process, so later calls keep the current health.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Common : MonoBehaviour
{
    [NonSerialized]
    private static bool _initFlag;

    [NonSerialized]
    public static int playerMaxhp = 100;

    [NonSerialized]
    public static int playerHp;

    public Common()
    {
    }

    public static void init()
    {
        if (!_initFlag)
        {
            _initFlag = true;
            playerHp = playerMaxhp;
        }
    }

    public static void setItem(string name)
    {
    }
}
