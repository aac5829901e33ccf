using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using Xceed.Chart.Core;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	#region InteractivityOperationsCollectionForm
	// TECHTIPS(Name=Form System; Area=Custom Collections Editor; SubArea=Implementation)
	/// <summary>
	/// Summary description for InteractivityOperationsCollectionForm.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class InteractivityOperationsCollectionForm : CollectionForm
	{
		/// <summary>
		/// The title and both tooltip strings are fixed here, so every instance of this editor
		/// shows the same wording.
		/// </summary>
		public InteractivityOperationsCollectionForm( bool bTopLevel ) : base( "Interactivity Collection Editor",
															bTopLevel )
		{
			// default
			m_sAddButtonTooltip = "Add Interactivity Operation";
			m_sDeleteButtonTooltip = "Delete Interactivity Operation";
		}

		#region Handlers

		// TECHTIPS(Name=Form System; Area=Custom Collections Editor; SubArea=Implementation)
		/// <summary>
		/// A callback to get an object to add to the collection when the user 
		/// clicks the add button.
		/// </summary>
		/// <returns>A new object</returns>
		protected override Object OnAddButtonClicked()
		{
			// pop up a dialog asking the user to select a chart interactivity operation to create
			NAddInteractivityOperationForm newInteractivityOperationForm = new NAddInteractivityOperationForm();
			DialogResult result = newInteractivityOperationForm.ShowDialog();

			// if the user cancelled, exit
			if( result == DialogResult.Cancel )
				return null;

			// if the user didn't select an op, exit
			if( newInteractivityOperationForm.m_nSelOp        == -1 )
				return null;

			// create the appropriate op type
			Object newInteractiveOperation = null;

			// The indices must stay in step with the order in which NAddInteractivityOperationForm
			// lists its choices; an index outside 0 to 5 leaves the result null.
			switch( newInteractivityOperationForm.m_nSelOp )
			{
				case 0:
					newInteractiveOperation = new GLTrackballDragOperation();
					break;
				case 1:
					newInteractiveOperation = new GLZoomDragOperation();
					break;
				case 2:
					newInteractiveOperation = new GLOffsetDragOperation();
					break;
				case 3:
					newInteractiveOperation = new GLEventInteractivityOperation();
					break;
				case 4:
					newInteractiveOperation = new GLTooltipInteractivityOperation();
					break;
				case 5:
					newInteractiveOperation = new GLCursorChangeInteractivityOperation();
					break;
			}

			// A null return means nothing is added, the same as a cancel or no selection.
			return newInteractiveOperation;
		}

		#endregion

		#region Implementation
		// TECHTIPS(Name=Form System; Area=Custom Collections Editor; SubArea=Implementation)
		/// <summary>
		/// Creates the intrinsic collection of objects to edit.
		/// </summary>
		/// <returns>A collection object</returns>
		protected override Object CreateCollection()
		{
			// create a new interactivity operations collection
			return new InteractivityOperationsCollection();
		}

		// TECHTIPS(Name=Form System; Area=Custom Collections Editor; SubArea=Implementation)
		/// <summary>
		/// A callback to get the string name for a given object.
		/// </summary>
		/// <param name="obj">The object to name</param>
		/// <param name="index">The index of the object in the collection</param>
		/// <returns>The name of the object</returns>
		protected override string GetObjectName( Object obj, int index )
		{
			// The type tests are independent of one another, so their order only matters if one
			// operation type ever derives from another.
			if( obj is GLEventInteractivityOperation )
				return "Event";
			if( obj is GLCursorChangeInteractivityOperation )
				return "Cursor Change";
			if( obj is GLOffsetDragOperation )
				return "Offset (Panning)";
			if( obj is GLTooltipInteractivityOperation )
				return "Tooltips";
			if( obj is GLTrackballDragOperation )
				return "Trackball";
			if( obj is GLZoomDragOperation )
				return "Zoom";
			// An unknown type gets an empty name rather than an exception.
			return String.Empty;
		}

		// TECHTIPS(Name=Form System; Area=Custom Collections Editor; SubArea=Implementation)
		/// <summary>
		/// A callback to get the index of the image to use for
		/// a given object in the collection.
		/// </summary>
		/// <param name="obj">The object to get the index for</param>
		/// <param name="index">The index of the object in the collection</param>
		/// <returns>An index in the image list</returns>
		protected override int GetImageIndex( Object obj, int index )
		{
			// These indices point into the base form's image list, so they have to match its image
			// order; 1 to 6 are not used by any operation here.
			if( obj is GLEventInteractivityOperation )
				return 0;
			if( obj is GLCursorChangeInteractivityOperation )
				return 7;
			if( obj is GLOffsetDragOperation )
				return 8;
			if( obj is GLTooltipInteractivityOperation )
				return 9;
			if( obj is GLTrackballDragOperation )
				return 10;
			if( obj is GLZoomDragOperation )
				return 11;
			// -1 is returned for a type with no image.
			return -1;
		}

		#endregion
	}
	#endregion
}
