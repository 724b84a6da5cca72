/*
 * Deep-copies an object by writing it with a DataContractSerializer to a memory stream and reading
 * it back, using its runtime type (T if null) and preserving shared references.
 */
using CymeVel.Tools;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Runtime.Serialization;
using BingMapsRESTToolkit;

namespace CymeVel.User_Controls
{
	public class Helper
	{
		/// <summary>
		/// Performs a deep copy of the object
		/// </summary>
		public static T DeepCopy<T>(T obj)
		{
			using (var ms = new MemoryStream())
			{
				var serializer = new DataContractSerializer(obj == null ? typeof(T) : obj.GetType(),
					new DataContractSerializerSettings { PreserveObjectReferences = true });
				serializer.WriteObject(ms, obj);
				ms.Position = 0;

				return (T)serializer.ReadObject(ms);
			}
		}
	}
}
