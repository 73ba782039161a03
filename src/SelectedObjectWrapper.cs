/*
 * Lets a PropertyGrid show another object with only some of its properties. Every
 * ICustomTypeDescriptor call goes to TypeDescriptor for the wrapped object, so the grid shows that
 * object's class name, events, converter and editors. Only GetProperties filters:
 * VisibleProperties acts as an allow list, or HiddenProperties as a deny list when
 * VisibleProperties is null. GetPropertyOwner returns the wrapped object, so values read and
 * written through the descriptors reach it and not the wrapper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace FormBuilder
{
	public class SelectedObjectWrapper : ICustomTypeDescriptor
	{
		private object _selectedObject;
		private string[] _visibleProperties;
		private string[] _hiddenProperties;

		/// <summary>
		/// Rebuilt on every GetProperties call, so afterwards it holds just the descriptors last
		/// returned. The setter replaces the list that the next call fills.
		/// </summary>
		List<PropertyDescriptor> _propertyDescriptors = new List<PropertyDescriptor>();
				
		/// <summary>
		/// Returns the selected object
		/// </summary>
		public object GetSelectedObject
		{
			get { return _selectedObject; }
		}
				
		/// <summary>
		/// Gets or sets an array of hidden properties
		/// </summary>
		public string[] HiddenProperties
		{
			get { return _hiddenProperties;	}
			set	{ _hiddenProperties = value; }
		}
		
		/// <summary>
		/// Gets or sets an array of visible properties
		/// </summary>
		public string[] VisibleProperties
		{
			get { return _visibleProperties; }
			set { _visibleProperties = value; }
		}
		
		public List<PropertyDescriptor> PropertyDescriptors
		{
			get { return _propertyDescriptors; }
			set { _propertyDescriptors = value; }
		}

		/// <summary>
		/// Constructor. Creates a selected object wrapper for an object.
		/// </summary>
		/// <param name="obj">object to wrap</param>
		public SelectedObjectWrapper(object obj)
		{
			_selectedObject = obj;
		}
		
		/// <summary>
		/// The attribute filter the grid passes is ignored, so the same set comes back with or
		/// without it.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}
		
		#region ICustomTypeDescriptor interface implementation

		/// <summary>
		/// Gets the properties of this instance with a filter for only the visible properties
		/// </summary>
		/// <returns>a PropertyDescriptor Collection of visible properties only</returns>
		public PropertyDescriptorCollection GetProperties()
		{
			// Clearing first stops repeated calls from piling up duplicate descriptors.
			_propertyDescriptors.Clear();
			
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(_selectedObject);
			foreach (PropertyDescriptor descriptor in properties)
			{
				// VisibleProperties wins whenever it is set: with Visible {"Text"} and Hidden
				// {"Text"}, Text is still shown. An empty Visible array shows nothing, while both
				// arrays null shows every property.
				if (VisibleProperties != null)
				{
					if (VisibleProperties.Contains(descriptor.Name))
					{
						_propertyDescriptors.Add(descriptor);
					}
				}
				else if (HiddenProperties != null)
				{
					// Example: with Visible null and Hidden {"BackColor"}, every property except
					// BackColor is shown. Names must match exactly, including case.
					if (!HiddenProperties.Contains(descriptor.Name))
					{
						_propertyDescriptors.Add(descriptor);
					}
				}
				else
				{
					_propertyDescriptors.Add(descriptor);
				}
			}
			
			// The collection is built from a copy of the list and marked read-only, so later calls
			// that clear the list leave it unchanged.
			return new PropertyDescriptorCollection(_propertyDescriptors.ToArray(), true);			
		}
		
		/// <summary>
		/// Gets the attributes
		/// </summary>
		/// <returns>an AttributeCollection</returns>
		public AttributeCollection GetAttributes()
		{
			AttributeCollection attributes = TypeDescriptor.GetAttributes(_selectedObject);
			return attributes;
		}
		
		/// <summary>
		/// Gets the class name
		/// </summary>
		/// <returns>a string</returns>
		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this._selectedObject);
		}
		
		/// <summary>
		/// Gets the string name of the selected component
		/// </summary>
		/// <returns>a string</returns>
		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this._selectedObject);
		}
		
		/// <summary>
		/// Gets the type converter of the selected object
		/// </summary>
		/// <returns>a type converter</returns>
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this._selectedObject);
		}
		
		/// <summary>
		/// Gets the default event of the selected object
		/// </summary>
		/// <returns>an event descriptor</returns>
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this._selectedObject);
		}
		
		/// <summary>
		/// Gets the default property of the selected object
		/// </summary>
		/// <returns>a property descriptor</returns>
		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this._selectedObject);
		}
		
		/// <summary>
		/// Gets the editor
		/// </summary>
		/// <param name="editorBaseType"></param>
		/// <returns>an object</returns>
		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this._selectedObject, editorBaseType);
		}
		
		/// <summary>
		/// Gets the events of the selected object
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns>an event descriptor collection</returns>
		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this._selectedObject, attributes);
		}
		
		/// <summary>
		/// Gets the Events of the selected object
		/// </summary>
		/// <returns>an event descriptor collection</returns>
		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this._selectedObject);
		}
		
		/// <summary>
		/// Gets the property owner
		/// </summary>
		/// <param name="pd"></param>
		/// <returns>an object</returns>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// The descriptors come from the wrapped object's type, so the grid must receive that
			// object as owner for GetValue and SetValue to work.
			return _selectedObject;
		}
		#endregion
	}
}
