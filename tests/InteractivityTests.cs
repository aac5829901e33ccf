/*
 * Drives the interactivity operations collection editor and its add-operation form while EditValue
 * shows them modally. Each test step pairs a form type with an action. A UI timer ticks during the
 * modal loops, finds the last visible CollectionForm or NAddInteractivityOperationForm and, when
 * that form matches the next step, posts the step's action to it. An action's exception or a 10
 * second limit aborts the open forms instead. Add and OnList build steps, and Names turns list
 * items into "text:imageindex" strings so that both label and icon are checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using Xceed.Chart.GLCore;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	public class InteractivityTests
	{
		/// <summary>
		/// Runs the editor on the value while a timer acts on the forms it opens: each step waits
		/// for the topmost shown editor form to be of its type. After 10 s the forms are aborted.
		/// </summary>
		static object Edit(object value, params (Type type, Action<Form> act)[] steps)
		{
			// Index of the next step to start. It is compared with the step count at the end, so
			// every step must have run.
			int next = 0;
			Exception error = null;
			DateTime start = DateTime.Now;
			// A Windows Forms timer ticks on the UI thread through the message loop, so it keeps
			// firing inside the modal dialogs.
			Timer timer = new Timer();
			timer.Interval = 20;
			timer.Tick += delegate
			{
				Form top = null;
				// The last matching visible form in OpenForms is taken as the topmost. An add form
				// opened from the list form therefore wins over it.
				foreach (Form f in Application.OpenForms)
					if (f.Visible && (f is CollectionForm || f is NAddInteractivityOperationForm))
						top = f;
				if (top == null)
					return;
				// Setting DialogResult closes a modal form. Later ticks repeat this, so nested
				// forms unwind one per tick until EditValue returns.
				if (error != null || DateTime.Now - start > TimeSpan.FromSeconds(10))
				{
					top.DialogResult = DialogResult.Abort;
					return;
				}
				// A type that does not match waits for a later tick. next is advanced before the
				// post, so the same step is never posted twice.
				if (next < steps.Length && steps[next].type.IsInstanceOfType(top))
				{
					Action<Form> act = steps[next++].act;
					// posted so that a nested dialog gets its own timer ticks
					top.BeginInvoke((Action)delegate
					{
						try { act(top); }
						catch (Exception e) { error = e; }
					});
				}
			};
			timer.Start();
			// Blocks until the collection form closes.
			object result = new NInteractivityOperationsCollectionEditor().EditValue(null, null, value);
			timer.Dispose();
			if (error != null)
				throw error;
			// Fails when the forms closed before every step had started, for example after an
			// abort.
			Assert.Equal(steps.Length, next);
			return result;
		}

		/// <summary>
		/// Selects list entry op and clicks OK. A negative op leaves the list without a selection.
		/// </summary>
		static (Type, Action<Form>) Add(int op)
		{
			return (typeof(NAddInteractivityOperationForm), f =>
			{
				NAddInteractivityOperationForm form = (NAddInteractivityOperationForm)f;
				if (op >= 0)
					form.m_List.SelectedIndex = op;
				form.m_OKButton.PerformClick();
			});
		}

		static (Type, Action<Form>) OnList(Action<CollectionForm> act)
		{
			return (typeof(CollectionForm), f => act((CollectionForm)f));
		}

		static readonly Action<CollectionForm> ClickAdd = f => f.m_AddButton.PerformClick();

		/// <summary>
		/// For example, a Zoom entry with icon 11 becomes "Zoom:11".
		/// </summary>
		static List<string> Names(CollectionForm form)
		{
			List<string> names = new List<string>();
			foreach (ListViewItem item in form.m_List.Items)
				names.Add(item.Text + ":" + item.ImageIndex);
			return names;
		}

		[Fact]
		public void AddedOperationsAreListedAndReturnedOnOK()
		{
			// Add indices 0, 1 and 4 should give Trackball, Zoom and Tooltips in that order.
			InteractivityOperationsCollection value = new InteractivityOperationsCollection();
			List<string> names = null;
			string tooltip = null;
			object result = Edit(value,
				OnList(ClickAdd), Add(0),
				OnList(ClickAdd), Add(1),
				OnList(ClickAdd), Add(4),
				OnList(f =>
				{
					names = Names(f);
					tooltip = f.m_ToolTip.GetToolTip(f.m_AddButton);
					// The newest operation, at index 2, is the one shown in the property grid.
					Assert.Same(((InteractivityOperationsCollection)f.Collection)[2], f.m_PropertyGrid.SelectedObject);
					f.m_OKButton.PerformClick();
				}));

			Assert.Equal(new[] { "Trackball:10", "Zoom:11", "Tooltips:9" }, names);
			Assert.Equal("Add Interactivity Operation", tooltip);
			InteractivityOperationsCollection edited = Assert.IsType<InteractivityOperationsCollection>(result);
			Assert.IsType<GLTrackballDragOperation>(edited[0]);
			Assert.IsType<GLZoomDragOperation>(edited[1]);
			Assert.IsType<GLTooltipInteractivityOperation>(edited[2]);
			Assert.Equal(3, edited.Count);
			// The passed collection stays empty, so OK returns a separate edited collection.
			Assert.Empty(value);
		}

		[Fact]
		public void CancelLeavesTheCollectionAsItWas()
		{
			InteractivityOperationsCollection value = new InteractivityOperationsCollection();
			value.Add(new GLTooltipInteractivityOperation());
			value.Add(new GLCursorChangeInteractivityOperation());
			value.Add(new GLOffsetDragOperation());
			List<string> names = null;
			object result = Edit(value,
				OnList(f =>
				{
					// an edit in the grid, then a delete
					((GLTooltipInteractivityOperation)f.m_PropertyGrid.SelectedObject).InitialDelay = 1;
					// The tooltip operation is the selected one and is removed, leaving the other
					// two.
					f.m_DeleteButton.PerformClick();
					names = Names(f);
					f.m_CancelButton.PerformClick();
				}));

			Assert.Equal(new[] { "Cursor Change:7", "Offset (Panning):8" }, names);
			// Cancel returns the very instance passed in, with all three operations. The grid
			// change did not reach the original, whose InitialDelay is still 500.
			Assert.Same(value, result);
			Assert.Equal(3, value.Count);
			Assert.Equal(500, ((GLTooltipInteractivityOperation)value[0]).InitialDelay);
		}

		[Fact]
		public void AddFormWithoutAChoiceOrCancelledAddsNothing()
		{
			// One operation exists beforehand, so the result should still hold only it.
			InteractivityOperationsCollection value = new InteractivityOperationsCollection();
			value.Add(new GLEventInteractivityOperation());
			List<string> names = null;
			// The first add confirms with nothing selected and the second cancels with entry 5
			// selected. Neither should add anything.
			object result = Edit(value,
				OnList(ClickAdd), Add(-1),
				OnList(ClickAdd), (typeof(NAddInteractivityOperationForm), f =>
				{
					((NAddInteractivityOperationForm)f).m_List.SelectedIndex = 5;
					((NAddInteractivityOperationForm)f).m_CancelButton.PerformClick();
				}),
				OnList(f =>
				{
					names = Names(f);
					f.m_OKButton.PerformClick();
				}));

			Assert.Equal(new[] { "Event:0" }, names);
			Assert.Single((InteractivityOperationsCollection)result);
		}
	}
}
