/*
 * Lets designer serialization rebuild list view items and groups as constructor calls. For an
 * InstanceDescriptor target, each converter looks up a constructor by parameter types and pairs it
 * with matching property values: subitems, image index and group index for an item; text and group
 * index for a group. Any other target goes to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace XPListview
{

	/// <summary>
	/// Converter for XPListViewItem to support designer serialization
	/// </summary>
	internal class XPListViewItemConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Reporting InstanceDescriptor support makes the serializer call ConvertTo for it.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				Type[] parms = new Type[] { typeof(System.Windows.Forms.ListViewItem.ListViewSubItem[]), typeof(int), typeof(int) };
				XPListViewItem item = (XPListViewItem)value;
				// Values must follow the order of parms, since they are passed to that constructor
				// positionally.
				object[] vals = new object[] { item.SubItemsArray, item.ImageIndex, item.GroupIndex };
				ConstructorInfo ctor = typeof(XPListViewItem).GetConstructor(parms);

				// False marks the descriptor incomplete, so the serializer may also write property
				// settings after the constructor call.
				return new InstanceDescriptor(ctor, vals, false);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}

	/// <summary>
	/// Converter for XPListViewGroup to support designer serialization
	/// </summary>
	internal class XPListViewGroupConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				// A group is rebuilt from its text and index only.
				Type[] parms = new Type[] { typeof(string), typeof(int) };
				XPListViewGroup group = (XPListViewGroup)value;
				object[] vals = new object[] { group.GroupText, group.GroupIndex };
				ConstructorInfo ctor = typeof(XPListViewGroup).GetConstructor(parms);

				return new InstanceDescriptor(ctor, vals, false);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

	}
}
