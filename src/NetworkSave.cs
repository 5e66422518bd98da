/*
 * Login data persisted through protobuf fields 1 to 3, which NetworkDriver loads from storage.
 */
using System;
using ProtoBuf;

[ProtoContract]
[Serializable]
public class NetworkSave {
	[ProtoMember(1)]
	public string loginToken;
	[ProtoMember(2)]
	public string referenceId;
	[ProtoMember(3)]
	public string gameName;
}
