// Stand-in for the Unity engine's UI namespace: src/InTheZone.cs imports it and uses nothing in it.
namespace UnityEngine.UI { }
