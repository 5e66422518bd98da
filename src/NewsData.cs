/*
 * Persists which news badges are shown as protobuf-tagged flags. newManager's setNewsData maps
 * badge indexes 0 to 4 onto the first five flags, and its Save only compares and copies the three
 * lastCheck flags.
 */
using UnityEngine;
using System;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class NewsData
{

    [ProtoMember(1)]
    public bool clickedUpgradeItem = false;
    [ProtoMember(2)]
    public bool clickedGraden = false;
    [ProtoMember(3)]
    public bool clickedAchievement = false;
    [ProtoMember(4)]
    public bool clickedEquipItem = false;
    [ProtoMember(5)]
    public bool clickedStyle = false;
    [ProtoMember(6)]
    public bool lastCheckGarden = false;
    [ProtoMember(7)]
    public bool lastCheckEquip = false;
    [ProtoMember(8)]
    public bool lastCheckStyle = false;



}
