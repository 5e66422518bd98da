/*
 * Declares two object kinds, base class and subclass, numbered 0 and 1.
 */
namespace DustinHorne.Json.Examples {
	public enum JNObjectType {
		BaseClass = 0,
		SubClass = 1
	}
}
