using System;
using System.Collections;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Holds the essay editor windows that are open, at most five at once. Asking for an essay that
	/// is already open returns its window.
	/// </summary>
	public class EssayManager
	{
		/// <summary>
		/// The default instance of EssayManager here.
		/// </summary>
		public static readonly EssayManager DEFAULT = new EssayManager();

		/// <summary>
		/// Static, but it is filled by the private constructor. Initialising DEFAULT runs that
		/// constructor before any static member is used, so the static methods never see a null
		/// list.
		/// </summary>
		private static ArrayList essayEditorList;
		
		private int sizeLimit = 5;
		
		private EssayManager()
		{
			essayEditorList = new ArrayList();
		}

		/// <summary>
		/// creates a new essay from an essay object.
		/// </summary>
		/// <param name="essay"></param>
		/// <returns></returns>
		public EssayForm3 createEssayEditor(Essay essay)
		{
			// A null essay never matches an open editor, so it always gets a new window while
			// slots remain.
			if(essay != null) {
				foreach(EssayForm3 _essayForm in essayEditorList){
					if(essay.Equals(_essayForm.CurrentEssay)) {
						return _essayForm;
					}
				}
			}

			// Once five editors are open, this returns null. The essay_closed handler frees a slot
			// when a window closes.
			if(essayEditorList.Count < sizeLimit) {
				EssayForm3 _essayFrm = new EssayForm3();
				essayEditorList.Add(_essayFrm);
				// Set from the count after Add, so the third open editor gets 3.
				_essayFrm.InstanceNumber = essayEditorList.Count;
				_essayFrm.CurrentEssay = essay;
				_essayFrm.Closed += new EventHandler(essay_closed);
				return _essayFrm;
			}
			return null;
		}

		/// <summary>
		/// invoked when an essay has been closed
		/// </summary>
		/// <param name="sender"><see cref="EssayForm3"/> closed.</param>
		/// <param name="e"></param>
		private void essay_closed(object sender, EventArgs e)
		{
			essayEditorList.Remove(sender);
		}

		/// <summary>
		/// how many essays are currently open.
		/// </summary>
		/// <returns></returns>
		public static int essaysOpen()
		{
			return essayEditorList.Count;
		}


		public static bool ContainsEssay(Essay essay)
		{
			if(essay == null) {
				return false;
			}
			else {
				foreach(EssayForm3 _frm in essayEditorList){
					if(essay.Equals(_frm.CurrentEssay)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// gets the essay at the specified index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public static EssayForm3 getEssayAtIndex(int index)
		{
			object[] _essayObj = essayEditorList.ToArray();
			return (EssayForm3)_essayObj[index];
		}

		/// <summary>
		/// gets the essay with the given name, or null when no open editor has it
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static EssayForm3 getEssayWithName(String name)
		{
			for(int j=0; j<essayEditorList.Count; j++) {
				object[] _essayObjs = essayEditorList.ToArray();
				EssayForm3 _essayForm = (EssayForm3)_essayObjs[j];
				if(_essayForm.CurrentEssay == null) {
					if(_essayForm.Text == name) return _essayForm;
				}
				else {
					if(_essayForm.CurrentEssay.Title == name) return _essayForm;
				}
			}
			return null;
		}
	}
}
