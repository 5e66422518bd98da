/*
 * Stores a Vector3's components as plain fields tagged for Unity and protobuf-net serialization,
 * converting in with CreateInstance and out through Vector3.
 */
using UnityEngine;
using ProtoBuf;

[System.Serializable]
[ProtoContract]
public class SerializableVector3
{
    [ProtoMember(1)]
    public float x;
    [ProtoMember(2)]
    public float y;
    [ProtoMember(3)]
    public float z;

    /// <summary>
    /// Each read builds a new Vector3 struct, so changing the result leaves the stored fields
    /// unchanged.
    /// </summary>
    public Vector3 Vector3
    {
        get
        {
            return new Vector3
             (x, y, z);
        }
    }

    public static SerializableVector3 CreateInstance(Vector3 v)
    {
        SerializableVector3 temp = new SerializableVector3();
        temp.x = v.x;
        temp.y = v.y;
        temp.z = v.z;
        return temp;
    }
}
