/*
 * Declares a contract for holding rigidbodies and listing the held ones, plus shared enums for
 * alliance, login result, ring colour and tape type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public interface IHoldObject
{
	
    bool Hold(Rigidbody held);
	
    IEnumerable<Rigidbody> Held{ get; }
}

public enum AllianceColor { None, Red, Blue }
public enum LoginResult { SUCCESS, ERROR_SEARCH, ERROR_UNKNOWN, ERROR_NO_ACCESS }
public enum RingColor { red = 0, green = 1, blue = 2 }
public enum TapeType { USER, GOAL }
