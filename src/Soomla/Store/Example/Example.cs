using Soomla.Store;

namespace Soomla.Store.Example {
	/** 
	 * Example class.
	 * 
	 * It opens the window for showing the log messages.
	 **/
	public class Example : UnityEngine.MonoBehaviour {

		/**
		 * Opens the example's output window
		 **/
		public static void Start() {
			// Only opens the log window; no store setup happens here.
			ExampleWindow.OpenWindow();
		}
    }
}
