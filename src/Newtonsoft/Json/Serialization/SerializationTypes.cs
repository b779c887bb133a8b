/*
 * Delegate and interface types the serializer calls into: contract lookup per type, member get and
 * set, object construction, extension data access, and serialization and error callbacks.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Newtonsoft.Json.Serialization
{
	public delegate IEnumerable<KeyValuePair<object, object>> ExtensionDataGetter(object o);

	public delegate void ExtensionDataSetter(object o, string key, object value);

	public interface IContractResolver
	{
		JsonContract ResolveContract(Type type);
	}

	public interface IValueProvider
	{
		void SetValue(object target, object value);
		object GetValue(object target);
	}

	public delegate object ObjectConstructor<T>(params object[] args);

	public delegate void SerializationCallback(object o, StreamingContext context);

	public delegate void SerializationErrorCallback(object o, StreamingContext context, ErrorContext errorContext);
}
