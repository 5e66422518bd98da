/// <summary>
/// Enumerates error kinds, from unknown and network failures to server and Facebook errors.
/// </summary>
public enum ErrorType {
    Unknown,
    NetworkError,
    ConnectionTimeout,
    CustomServerError,
    ConnectionError,
    FacebookError
}
