using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xceed.Chart.Core;
using Xceed.Chart.GLCore;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Standard
{
	#region NPreviewScene
	/// <summary>
	/// Summary description for PreviewScene.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	internal class NPreviewScene : GLDevice, IFormControlCallback, ISceneDimensionsCallback, IBaseControl, IRebindableParent
	{
		/// <summary>
		/// The setter moves the backpointers from the old background to the new one; a null value
		/// throws when UpdateBackpointers is called.
		/// </summary>
		public Background Background
		{
			get
			{
				return m_Background;
			}

			set
			{
				// Clear Backpointers
				m_Background.ClearBackpointers();

				// Set New Values
				m_Background = value;

				// Update New Backpointers
				m_Background.UpdateBackpointers(this);
			}
		}

		public LightModel LightModel
		{
			get
			{
				return m_LightModel;
			}

			set
			{
				// Unlike Background, the old light model keeps its backpointers.
				m_LightModel = value;

				// set new backpointers
				m_LightModel.UpdateBackpointers(this);
			}
		}

		public Chart3DView View
		{
			get
			{
				return m_View;
			}

			set
			{
				m_View = value;

				// set new backpointers
				m_View.UpdateBackpointers(this);
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Conversions)
		/// <summary>
		/// method on certain class types providing conversion to another base type
		/// based on the 'parentType' passed in, also providing the instance (ie, 'this')
		/// since it is not a static method.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual bool CanConvertTo( Type parentType )
		{
			// This returns true for any class or interface this scene derives from or implements.
			if( parentType.IsInstanceOfType(this) )
				return true;

			return false;
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Conversions)
		/// <summary>
		/// method on certain class types providing conversion to another base type
		/// based on the 'parentType' passed in; always returns 'this', and presumes that
		/// you called CanConvertTo to Ensure correct interface type has been passed in.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual object ConvertTo( Type parentType )
		{
			// This returns the scene itself whatever type is passed, so the caller must check
			// CanConvertTo first.
			return this;
		}

		#region Implementation
		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public NPreviewScene()
		{
			// create the background and light model
			m_Background     = new Background();
			// The light model needs its device set before a predefined scheme is applied.
			m_LightModel     = new LightModel();

			// set the device
			m_LightModel.SetDevice( this );
			m_LightModel.SetPredefinedScheme( LightScheme.NorthernLights );

			// create a 3d view
			m_View           = new Chart3DView();

			// Set additional defaults
			m_View.Projection              = ProjectionType.Perspective;
			m_View.PerspectiveAngle        = 20.0f;
			// The ortho camera draws only the 2D frame pass in OnRender, so jittering is turned
			// off for it.
			m_OrthoCamera = new GLCamera();
			m_OrthoCamera.Projection       = GLProjectionType.Orthographic;
			m_OrthoCamera.UseJittering     = false;
			JitteringSteps					  = 14;
			JitteringDeviation				  = 1.1f;
			EnableJittering					  = false;
			EnableAntialiasing				  = true;

			// set ourselves as a callback for GLDevice
			FormControlCallback     = this;

			// finalize the graph objects
			ReflectorReplicator replicator = new ReflectorReplicator();
			// This runs last so that it sees all the members created above.
			replicator.CreateNonSerializedObjects( this );
			replicator.UpdateBackpointers( this, this );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public void SetNeedAlphaPass()
		{
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// used to force a scene update
		public void Update(UpdateHint nUpdateHint)
		{
			Invalidate();
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// the main scene rendering routine
		public override void OnRender()
		{
			// render the background
			m_Background.Render( this );

			// render the 3d view
			m_View.Camera.SetSceneDimensionsCallback( this );
			// The scene dimensions callback must be set before the camera is activated, so that
			// the camera uses GetSceneDimensions.
			m_View.Camera.Activate();

			// render the light model
			m_LightModel.Activate();

			// rendering of polygons
			ActivatePolygonRendering();
			// Polygons are drawn before lines, each inside its own activate and deactivate pair;
			// derived scenes fill these two passes.
			RenderPolygons();
			DeactivatePolygonRendering();

			// rendering of Lines
			ActivateLineRendering();
			RenderLines();
			DeactivateLineRendering();

			// render the same 2D views of the scene
			Activate2DRendering();
			// Margins are turned off so the frame fills the whole viewport.
			m_OrthoCamera.UseViewportMargins = false;
			m_OrthoCamera.Activate();
			m_Background.RenderFrame( this );
			Deactivate2DRendering();
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// can be overridden to create derived classes that implement different 3d
		// polygonal preview scenes
		public virtual void RenderPolygons()
		{
			// draw a large cube at the origin
			Bar.Center.SetXYZ(0, 0, 0);
			Bar.Dimensions.SetXYZ(40, 40, 40);
			Bar.Render();
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		// can be overridden to create derived classes that implement different 3d
		// wireframe preview scenes
		public virtual void RenderLines()
		{
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event MouseEventHandler MouseMove
		{
			// Each add and remove locks on the scene instance, so subscribers can change from
			// another thread without losing handlers.
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseMoveDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseMoveDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event MouseEventHandler MouseDown
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseDownDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseDownDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event MouseEventHandler MouseUp
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseUpDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseUpDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event MouseEventHandler MouseWheel
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseWheelDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseWheelDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event EventHandler MouseHover
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseHoverDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseHoverDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event EventHandler MouseEnter
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseEnterDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseEnterDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event EventHandler MouseLeave
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				mouseLeaveDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				mouseLeaveDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		public event EventHandler ViewChange
		{
			[MethodImpl( MethodImplOptions.Synchronized )]
			add
			{
				m_ViewChangeDelegate += value;
			}

			[MethodImpl( MethodImplOptions.Synchronized )]
			remove
			{
				m_ViewChangeDelegate -= value;
			}
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public GLVector GetSceneDimensions()
		{
			// hard coded scene dimensions
			return new GLVector( 87.5f, 40, 40 );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public GLVector GetSceneOffset()
		{
			return new GLVector( 0, 0, 0 );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Size GetScene2DXMargin()
		{
			return new Size( 0, 0 );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Size GetScene2DYMargin()
		{
			return new Size( 0, 0 );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseDown()
		{
			// The device can check these Requires methods to skip events that no one is listening
			// to.
			return (mouseDownDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseMove()
		{
			return (mouseMoveDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseUp()
		{
			return (mouseUpDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseWheel()
		{
			return (mouseWheelDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseHover()
		{
			return (mouseHoverDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseEnter()
		{
			return (mouseEnterDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool RequiresMouseLeave()
		{
			return (mouseLeaveDelegate != null);
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseDownFCC( MouseEventArgs mouseEventArgs )
		{
			// Each of these methods does nothing when there are no subscribers.
			if( mouseDownDelegate == null )
				return;

			mouseDownDelegate( this, mouseEventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseMoveFCC( MouseEventArgs mouseEventArgs )
		{
			if( mouseMoveDelegate == null )
				return;

			mouseMoveDelegate( this, mouseEventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseUpFCC( MouseEventArgs mouseEventArgs )
		{
			if( mouseUpDelegate == null )
				return;

			mouseUpDelegate( this, mouseEventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseWheelFCC( MouseEventArgs mouseEventArgs )
		{
			if( mouseWheelDelegate == null )
				return;

			mouseWheelDelegate( this, mouseEventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseEnterFCC( EventArgs eventArgs )
		{
			if( mouseEnterDelegate == null )
				return;

			mouseEnterDelegate( this, eventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseHoverFCC( EventArgs eventArgs )
		{
			if( mouseHoverDelegate == null )
				return;

			mouseHoverDelegate( this, eventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void OnMouseLeaveFCC( EventArgs eventArgs )
		{
			if( mouseLeaveDelegate == null )
				return;

			mouseLeaveDelegate( this, eventArgs );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void OnViewChange()
		{
			if( m_ViewChangeDelegate == null )
				return;

			// A new, empty EventArgs is created on every call.
			m_ViewChangeDelegate( this, new EventArgs() );
		}

		// TECHTIPS(Name=Form System; Area=Preview Scenes; SubArea=Implementation)
		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual void OnRenderToBitmapChanged()
		{
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public virtual GLCamera GetCamera()
		{
			// This returns the live camera of the view, not a copy.
			return m_View.Camera;
		}

		private MouseEventHandler mouseMoveDelegate;
		private MouseEventHandler mouseDownDelegate;
		private MouseEventHandler mouseUpDelegate;
		private MouseEventHandler mouseWheelDelegate;
		private EventHandler mouseHoverDelegate;
		private EventHandler mouseEnterDelegate;
		private EventHandler mouseLeaveDelegate;
		private EventHandler m_ViewChangeDelegate;
		#endregion

		#region protected members
		protected GLCamera m_OrthoCamera;
		protected Background m_Background;
		protected LightModel m_LightModel;
		protected Chart3DView  m_View;
		#endregion
	}
	#endregion
}
