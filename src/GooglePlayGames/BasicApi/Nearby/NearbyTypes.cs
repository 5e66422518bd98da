/*
 * Declares listeners told when nearby endpoints are found or lost, when messages arrive and when
 * endpoints disconnect, plus initialization statuses.
 */
namespace GooglePlayGames.BasicApi.Nearby {
	public interface IDiscoveryListener {
		void OnEndpointFound(EndpointDetails discoveredEndpoint);
		void OnEndpointLost(string lostEndpointId);
	}

	public interface IMessageListener {
		void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}

	public enum InitializationStatus {
		Success = 0,
		VersionUpdateRequired = 1,
		InternalError = 2
	}
}
