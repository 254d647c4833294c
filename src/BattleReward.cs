/*
 * Holds one reward's sprite name and how many are given.
 */
using UnityEngine;
using EntityLibrary;

public class BattleReward
{
    public string SpriteName;
    public int Count;
}
