using System.Collections.Generic;
using System.Linq;

namespace ValleRia.PromoCampaigns {

	/// <summary>
	/// Meta parameters container for promo events.
	/// </summary>
	public sealed class PromoEventMeta : AbstractPromoMeta {

		/// <summary>
		/// Display action parameter key. <see cref="DisplayActionType"/>.
		/// </summary>
		public const string kDisplayAction = "display_action";
		/// <summary>
		/// Popup title parameter key. <see cref="Title"/>.
		/// </summary>
		public const string kTitle = "title";
		/// <summary>
		/// Popup description parameter key. <see cref="Description"/>.
		/// </summary>
		public const string kDescr = "descr";
		/// <summary>
		/// Popup button 1 text parameter key. <see cref="Button1Text"/>.
		/// </summary>
		public const string kButton1Text = "button1_text";
		/// <summary>
		/// Popup button 2 text parameter key. <see cref="Button2Text"/>.
		/// </summary>
		public const string kButton2Text = "button2_text";
		/// <summary>
		/// On receive action parameter key. <see cref="OnReceiveAction"/>.
		/// </summary>
		public const string kOnReceive = "on_receive";
		/// <summary>
		/// On display action parameter key. <see cref="OnDisplayAction"/>.
		/// </summary>
		public const string kOnDisplay = "on_display";
		/// <summary>
		/// On button 1 pressed action parameter key. <see cref="OnButton1Pressed"/>.
		/// </summary>
		public const string kOnButton1 = "on_button1";
		/// <summary>
		/// On button 2 pressed action parameter key. <see cref="OnButton2Pressed"/>.
		/// </summary>
		public const string kOnButton2 = "on_button2";
		/// <summary>
		/// Receive action arguments parameter key. <see cref="OnReceiveArguments"/>.
		/// </summary>
		public const string kReceiveArgs = "receive_args";
		/// <summary>
		/// Display action arguments parameter key. <see cref="OnDisplayArguments"/>.
		/// </summary>
		public const string kDisplayArgs = "display_args";
		/// <summary>
		/// Button 1 action arguments parameter key. <see cref="OnButton1PressedArguments"/>.
		/// </summary>
		public const string kButton1Args = "button1_args";
		/// <summary>
		/// Button 2 action arguments parameter key. <see cref="OnButton2PressedArguments"/>.
		/// </summary>
		public const string kButton2Args = "button2_args";

		/// <summary>
		/// Constructor from passed parameters dictionary.
		/// </summary>
		/// <param name="_params">The parameters and their values to initialize the meta with.</param>
		public PromoEventMeta(IDictionary<string, string> _params) : base(PromoType.Event, _params) { }

		/// <summary>
		/// The type of the display action. <seealso cref="PromoDisplayActionType"/>
		/// </summary>
		public string DisplayActionType {
			// Every text getter returns "" instead of null for a missing key.
			get { return Get(kDisplayAction); }
		}

		/// <summary>
		/// The title of the promotion popup panel.
		/// </summary>
		public string Title {
			get { return Get(kTitle); }
		}

		/// <summary>
		/// The description of the promotion popup panel
		/// </summary>
		public string Description {
			get { return Get(kDescr); }
		}

		/// <summary>
		/// The button 1 text
		/// </summary>
		public string Button1Text {
			get { return Get(kButton1Text); }
		}

		/// <summary>
		/// The button 2 text
		/// </summary>
		public string Button2Text {
			get { return Get(kButton2Text); }
		}

		/// <summary>
		/// The identifier of the action to post on event receive.
		/// </summary>
		public string OnReceiveAction {
			get { return Get(kOnReceive); }
		}

		/// <summary>
		/// The identifier of the action to post on popup display.
		/// </summary>
		public string OnDisplayAction {
			get { return Get(kOnDisplay); }
		}

		/// <summary>
		/// The identifier of the action to post when button 1 is pressed.
		/// </summary>
		public string OnButton1Pressed {
			get { return Get(kOnButton1); }
		}

		/// <summary>
		/// The identifier of the action to post when button 2 is pressed.
		/// </summary>
		public string OnButton2Pressed {
			get { return Get(kOnButton2); }
		}

		/// <summary>
		/// A list of comma separated string arguments to pass to the receive action.
		/// </summary>
		public IList<string> OnReceiveArguments {
			get { return GetArr(kReceiveArgs); }
		}

		/// <summary>
		/// A list of comma separated string arguments to pass to the display action.
		/// </summary>
		public IList<string> OnDisplayArguments {
			get { return GetArr(kDisplayArgs); }
		}

		/// <summary>
		/// A list of comma separated string arguments to pass to the button 1 pressed action.
		/// </summary>
		public IList<string> OnButton1PressedArguments {
			get { return GetArr(kButton1Args); }
		}

		/// <summary>
		/// A list of comma separated string arguments to pass to the button 2 pressed action.
		/// </summary>
		public IList<string> OnButton2PressedArguments {
			get { return GetArr(kButton2Args); }
		}

		/// <summary>
		/// Reads the raw stored string with no conversion, so values come back exactly as written.
		/// </summary>
		private string Get(string _param, string _fallback = "") {
			return GetParam<string>(_param, _fallback);
		}

		private List<string> GetArr(string _param) {
			// A missing or empty value still yields a one-element list holding "", never an empty
			// list; e.g. "a,,b" gives ["a", "", "b"] with no trimming.
			return GetParam<string>(_param, string.Empty).Split(',').ToList();
		}

		public override string ToString() {
			return string.Format(@"[PromoEventMeta: DisplayActionType={0}, Title={1}, Description={2}, Button1Text={3}, Button2Text={4}, OnReceiveAction={5}, OnDisplayAction={6}, OnButton1Pressed={7}, OnButton2Pressed={8}, OnReceiveArguments={9}, OnDisplayArguments={10}, OnButton1PressedArguments={11}, OnButton2PressedArguments={12}]", 
				DisplayActionType, 
				Title, 
				Description, 
				Button1Text, 
				Button2Text, 
				OnReceiveAction, 
				OnDisplayAction, 
				OnButton1Pressed, 
				OnButton2Pressed, 
				OnReceiveArguments, 
				OnDisplayArguments,
				OnButton1PressedArguments, 
				OnButton2PressedArguments);
		}
	}
}
