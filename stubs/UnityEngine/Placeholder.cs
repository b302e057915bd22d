// Stand-in for the Unity engine (namespace UnityEngine); see the README.
namespace UnityEngine { }
