namespace Brimenex.Authentication
{
	/// <summary>
	/// Located outside of AuthFlow class so that other code can get access without any re-building issues.
	/// </summary>
	public static class AuthFlowConsts
	{
		/// <summary>
		/// Being const, each value is copied into referencing code at compile time.
		/// </summary>
		public const string INIT_DEFAULT_FLOW = "InitDefaultFlow";
		public const string ACTIVE_AUTH_METHOD_EXISTS = "ActiveAuthMethodExists";
		public const string NO_ACTIVE_AUTH_METHOD_EXIST = "NoActiveAuthMethodExists";
		public const string LOGIN_WITH_NEW_AUTH = "LoginWithNewAuthMethod";
	}
}
