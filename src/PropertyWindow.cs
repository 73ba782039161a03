/*
 * A combo box above a property grid. The grid shows the selected object through a
 * SelectedObjectWrapper that filters its properties, and the combo box lists the type name of each
 * wrapped object selected.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace FormBuilder
{
	public partial class PropertyWindow : UserControl
	{
		private String[] _visibleProperties;
		private String[] _hiddenProperties;
			
		/// <summary>
		/// Gets or sets an array of hidden properties
		/// </summary>
		public String[] HiddenProperties
		{
			get { return _hiddenProperties;	}
			set { _hiddenProperties = value; }
		}
		
		/// <summary>
		/// Gets or sets an array of visible properties
		/// </summary>
		public String[] VisibleProperties
		{
			get { return _visibleProperties; }
			set { _visibleProperties = value; }
		}
		
		/// <summary>
		/// Property constructor
		/// </summary>
		public PropertyWindow()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Sets the selected object
		/// </summary>
		/// <param name="obj">object to set</param>
		public void SetSelectedObject(object obj)
		{
			// The filter arrays are handed over at this call, so assigning new arrays to this
			// control afterwards only affects objects selected later.
			SelectedObjectWrapper wrappedObject = new SelectedObjectWrapper(obj);
			wrappedObject.VisibleProperties = VisibleProperties;
			wrappedObject.HiddenProperties = HiddenProperties;
			propertyGrid.SelectedObject = wrappedObject;
		}
		
		private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
		{
			controlsList.Items.Clear();
			object[] items = propertyGrid.SelectedObjects;
			// Adds the type name of each selected object (the wrapped one for a wrapper),
			// then selects the first entry.
			// Mono's grid hands back the wrapped object itself rather than the wrapper.
			foreach (object item in items)
			{
				SelectedObjectWrapper wrapper = item as SelectedObjectWrapper;
				controlsList.Items.Add((wrapper != null ? wrapper.GetSelectedObject : item).GetType().Name);
			}
			
			controlsList.SelectedIndex = 0;
		}
	}
}
