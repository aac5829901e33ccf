using System;
using System.Globalization;
using System.Reflection;

namespace Xceed.Chart.Utilities
{
	public enum UpdateHint
	{
		VisuaAndStateUpdate
	}

	/// <summary>
	/// A control that the chart's settings objects tell to update when they change.
	/// </summary>
	public interface IBaseControl
	{
		void Update(UpdateHint nUpdateHint);
		void SetNeedAlphaPass();
	}

	/// <summary>
	/// A parent that hands itself to its children as one of the types it derives from.
	/// </summary>
	public interface IRebindableParent
	{
		bool CanConvertTo(Type parentType);
		object ConvertTo(Type parentType);
	}

	/// <summary>
	/// Marks a field that holds a child object of its owner.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ChildFieldAttribute : Attribute
	{
	}

	public sealed class CommonFunctions
	{
		/// <summary>
		/// Numbers and numeric strings give their value; anything else throws.
		/// </summary>
		public static double ToDouble(object obj)
		{
			TypeCode code = Convert.GetTypeCode(obj);
			if (code == TypeCode.String || (code >= TypeCode.SByte && code <= TypeCode.Decimal))
				return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
			throw new InvalidCastException();
		}
	}

	/// <summary>
	/// Walks the fields that the chart's own classes declare on an object and binds its children.
	/// </summary>
	public class ReflectorReplicator
	{
		const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool IsOwnType(Type type)
		{
			return type.Namespace != null && type.Namespace.StartsWith("Xceed.Chart", StringComparison.Ordinal);
		}

		/// <summary>
		/// Creates the objects of the [NonSerialized][ChildField] fields that are still null and
		/// have a type that can be made with no arguments.
		/// </summary>
		public void CreateNonSerializedObjects(object obj)
		{
			for (Type type = obj.GetType(); type != null && IsOwnType(type); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(FieldFlags))
				{
					if (!field.IsNotSerialized || !field.IsDefined(typeof(ChildFieldAttribute), false) || field.GetValue(obj) != null)
						continue;
					if (field.FieldType.IsAbstract || field.FieldType.GetConstructor(Type.EmptyTypes) == null)
						continue;
					field.SetValue(obj, Activator.CreateInstance(field.FieldType));
				}
			}
		}

		/// <summary>
		/// Hands parent to each child object that takes one: through its own
		/// UpdateBackpointers(IRebindableParent), or else through SetControl(IBaseControl).
		/// </summary>
		public void UpdateBackpointers(object obj, IRebindableParent parent)
		{
			for (Type type = obj.GetType(); type != null && IsOwnType(type); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(FieldFlags))
				{
					object child = field.GetValue(obj);
					if (child == null || child == obj || child == parent)
						continue;
					MethodInfo update = child.GetType().GetMethod("UpdateBackpointers", new Type[] { typeof(IRebindableParent) });
					if (update != null)
					{
						update.Invoke(child, new object[] { parent });
						continue;
					}
					MethodInfo setControl = child.GetType().GetMethod("SetControl", new Type[] { typeof(IBaseControl) });
					if (setControl != null)
						setControl.Invoke(child, new object[] { parent != null && parent.CanConvertTo(typeof(IBaseControl)) ? parent.ConvertTo(typeof(IBaseControl)) : null });
				}
			}
		}
	}
}
