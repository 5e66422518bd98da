/*
 * Defines the saved game-mode state as protobuf contracts. GameData holds a float array, the
 * current and next modifier lists, two tick-style time values, the game state and the current raw
 * pack ID. Each Modifier pairs an identifier and a type with a value, a duration and an end time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Game structure and modifier system.
/// </summary>
[Serializable]
[ProtoContract]
public class GameData
{
    [ProtoMember(1)]
    public float[] modifiersValue;
    [ProtoMember(2)]
    public List<Modifier> currentModifiers;
    [ProtoMember(3)]
    public List<Modifier> nextModifiers;
    [ProtoMember(4)]
    public long cookedTime;
    [ProtoMember(5)]
    public long charredTime;
    [ProtoMember(6)]
    public GameState state;
    [ProtoMember(7)]
    public int currentRawPackID;

}

[Serializable]
[ProtoContract]
public class Modifier
{
    [ProtoMember(1)]
    public Identifier id;
    [ProtoMember(2)]
    public ModifierType type;
    [ProtoMember(3)]
    public float value;
    [ProtoMember(4)]
    public float duration = -1f;
    [ProtoMember(5)]
    public long endTime;
}
