// Stand-in for the Unity engine: AndroidJavaObject/AndroidJavaClass, whose calls go to the device stand-in (Device.Answer).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public string className { get; private set; }
		public object[] constructorArgs { get; private set; }

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			constructorArgs = args;
		}

		public void Call(string methodName, params object[] args) { Device.Answer<object>(className, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Device.Answer<T>(className, methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Device.Answer<object>(className, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Device.Answer<T>(className, methodName, args); }
		public T Get<T>(string fieldName) { return Device.Answer<T>(className, fieldName, new object[0]); }
		public T GetStatic<T>(string fieldName) { return Device.Answer<T>(className, fieldName, new object[0]); }
		/// <summary>
		/// Releases nothing here. Unity's Dispose frees the Java object reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
