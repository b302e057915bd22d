/*
 * HTTP receiver exposing a typed singleton and a result callback signature that takes a success
 * flag and the received data.
 */
using UnityEngine;

public class HTTP_Recv : Generic_HTTP_Recv
{
	public delegate void ResultHandle(bool Result, HTTP_Data ReciveData);

	public static new HTTP_Recv instance
	{
		get
		{
			return Generic_HTTP_Recv.baseInstance as HTTP_Recv;
		}
	}
	
	override protected void Init()
	{
		base.Init();
	}
}
