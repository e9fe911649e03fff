/*
 * Serializable CodedException whose GetObjectData only forwards to the base class, after demanding
 * the serialization formatter permission.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

[Serializable]
internal sealed class SerializableBarcodeError : CodedException
{
	[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info, context);
	}
}
