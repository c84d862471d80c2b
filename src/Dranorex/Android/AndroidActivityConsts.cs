namespace Dranorex.Android
{
	/// <summary>
	/// These are the Android activity flags documented through Android's intent scheme. See here 
	/// for reference: https://developer.android.com/guide/components/intents-filters.html#FilteringOld
	/// </summary>
	public static class AndroidActivityConsts
	{
		/// <summary>
		/// If set, the newly started activity will not be kept in the history stack. 
		/// As soon as the user navigates away from it, 
		/// the activity is finished. This also means 
		/// that onActivityResult(int, int, intent) will never be called. 
		/// </summary>
		public const int FLAG_ACTIVITY_NO_HISTORY = 1073741824;
		
		/// <summary>
		/// If set, the activity will not be launched if it is already running at the top of the history stack.
		/// </summary>
		public const int FLAG_ACTIVITY_SINGLE_TOP = 536870912;
		
		/// <summary>
		/// If set, this activity will become the start of a new task on this history stack. A task (from the 
		/// activity that started it to the next activity the user sees when navigating away from it).
		/// </summary>
		public const int FLAG_ACTIVITY_NEW_TASK = 268435456;
		
		/// <summary>
		/// Do not use this flag unless you are implementing your own top-level application launcher. Used in conjunction with FLAG_ACTIVITY_NEW_TASK to disable the behavior of bringing to the front the same task if it is already running; instead, a new instance of the desired task will be launched even if one already exists.
		/// </summary>
		public const int FLAG_ACTIVITY_MULTIPLE_TASK = 134217728;
		
		/// <summary>
		/// If set, and the activity being launched is already running in the current task, then instead of launching a new instance of that activity, all of the other activities on top of it will be closed and this intent will be delivered to the (now on top) old activity as a new intent.
		/// </summary>
		public const int FLAG_ACTIVITY_CLEAR_TOP = 67108864;
		
		/// <summary>
		/// If set and this intent is being used to launch a new activity from an existing one, then the reply target of the existing activity will be transfered to the new activity. This way the new activity can call setResult(int) and have that result sent back to the reply target of the original activity.
		/// </summary>
		public const int FLAG_ACTIVITY_FORWARD_RESULT = 33554432;
		
		/// <summary>
		/// Each flag is a single bit, so flags combine with |. For example, NEW_TASK | CLEAR_TOP is
		/// 268435456 + 67108864 = 335544320.
		/// </summary>
		public const int FLAG_ACTIVITY_PREVIOUS_IS_TOP = 16777216;
		
		/// <summary>
		/// If set, this activity will not appear in the recent apps list. For instance, the recent apps UI itself is 
		/// normally excluded from the list.
		/// </summary>
		public const int FLAG_ACTIVITY_EXCLUDE_FROM_RECENTS = 8388608;
		
		/// <summary>
		/// 4194304 is 0x400000.
		/// </summary>
		public const int FLAG_ACTIVITY_BROUGHT_TO_FRONT = 4194304;
		
		/// <summary>
		/// 2097152 is 0x200000.
		/// </summary>
		public const int FLAG_ACTIVITY_RESET_TASK_IF_NEEDED = 2097152;
		
		/// <summary>
		/// This flag is not normally set by activities; it indicates that the activity was started launched 
		/// from history. This gets set for you in the activity manager (from the history, unless the 
		/// Intent was fired by history against a running instance.
		/// </summary>
		public const int FLAG_ACTIVITY_LAUNCHED_FROM_HISTORY = 1048576;
		
		/// <summary>
		/// Same value as FLAG_ACTIVITY_NEW_DOCUMENT, so a mask cannot tell the two apart.
		/// </summary>
		public const int FLAG_ACTIVITY_CLEAR_WHEN_TASK_RESET = 524288;
		
		/// <summary>
		/// 524288 is 0x80000.
		/// </summary>
		public const int FLAG_ACTIVITY_NEW_DOCUMENT = 524288;
		
		/// <summary>
		/// 262144 is 0x40000.
		/// </summary>
		public const int FLAG_ACTIVITY_NO_USER_ACTION = 262144;
		
		/// <summary>
		/// If set in an Intent passed to startActivity(), this 
		/// flag will cause the launched activity to be brought to the front of its 
		/// task's history stack if it is already running.
		/// </summary>
		public const int FLAG_ACTIVITY_REORDER_TO_FRONT = 131072;
		
		/// <summary>
		/// If set in an Intent passed to Context.startActivity(), 
		/// this flag will prevent the system from applying an 
		/// activity transition animation to go to the next activity 
		/// state.
		/// </summary>
		public const int FLAG_ACTIVITY_NO_ANIMATION = 65536;
		
		/// <summary>
		/// 32768 is 0x8000.
		/// </summary>
		public const int FLAG_ACTIVITY_CLEAR_TASK = 32768;
		
		/// <summary>
		/// 16384 is 0x4000.
		/// </summary>
		public const int FLAG_ACTIVITY_TASK_ON_HOME = 16384;
		
		/// <summary>
		/// 8192 is 0x2000.
		/// </summary>
		public const int FLAG_ACTIVITY_RETAIN_IN_RECENTS = 8192;
		
		/// <summary>
		/// 4096 is 0x1000, the lowest bit in this set.
		/// </summary>
		public const int FLAG_ACTIVITY_LAUNCH_ADJACENT = 4096;
	} // +++-----------------------------------------+++ \\
} // *************************************************** \\
