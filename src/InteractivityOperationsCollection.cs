/*
 * Gives the GL interactivity operations collection a sealed, serializable type whose Editor
 * attribute attaches a custom collection editor for design-time editing.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using Xceed.Chart.Core;
using Xceed.Chart.GLCore;

namespace Xceed.Chart.Standard
{
	#region InteractivityOperationsCollection
	/// <summary>
	/// A collection class to hold and manage IInteractivityOperations
	/// </summary>
	[Serializable]
	[Editor( typeof(NInteractivityOperationsCollectionEditor),
			 typeof(UITypeEditor) )]
	public sealed class InteractivityOperationsCollection : GLInteractivityOperationsCollection
	{
		/// <summary>
		/// Adds no state of its own, so storage and behavior come entirely from the base
		/// collection.
		/// </summary>
		public InteractivityOperationsCollection()
		{
		}
	}
	#endregion
}
