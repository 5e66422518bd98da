/*
 * Wraps a decimal for Unity and protobuf serialization, keeping a string copy that is written
 * before serializing and parsed back after. It converts implicitly to and from decimal.
 */
using System;
using UnityEngine;
using ProtoBuf;

[Serializable]
[ProtoContract]
public class sLong : ISerializationCallbackReceiver {
    [ProtoMember(1)]
    public decimal _value;
    [ProtoMember(2)]
    public string _savedValue;

    public void OnBeforeSerialize(){
        _savedValue = _value.ToString();
    }

    /// <summary>
    /// An empty or missing string keeps the current _value, and an unparsable one sets it to 0
    /// through TryParse.
    /// </summary>
    public void OnAfterDeserialize(){
        if (!string.IsNullOrEmpty(_savedValue)){
            decimal.TryParse(_savedValue,out _value);
        }
    }

    public static implicit operator decimal(sLong lg){
        return lg._value;
    }

    public override string ToString(){
        return _value.ToString();
    }

    public static implicit operator sLong(decimal lg) {
        sLong sl = new sLong();
        sl._value = lg;
        return sl;
    }
}
