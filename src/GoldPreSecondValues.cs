/*
 * Protobuf-serializable record holding an id, a float time and gold.
 */
using System;
using ProtoBuf;

[Serializable, ProtoContract]
public class GoldPreSecondValues
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public float time;
    [ProtoMember(3)]
    public sLong gold;
}
