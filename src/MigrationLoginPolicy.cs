/// <summary>
/// Migration login timing; numbering starts at 1, so zero names no member.
/// </summary>
public enum MigrationLoginPolicy
{
    ManualLogin = 1,
    PostLogin = 2
}
