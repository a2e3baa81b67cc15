using UnityEngine;

/// <summary>
/// Marks the vehicle being driven.
/// </summary>
public class CarStatus : MonoBehaviour {

	public bool isEnabled;
}
