/// <summary>
/// The string vars that tooltip predicates and templates read.
/// </summary>
public interface ITooltipConfigMgr
{
    string GetVar(string _key, string _fallback = null);
    string GetVarWithFormat(string _keyFormat, string _fallback, params string[] _params);
}
