using System.Collections.Generic;

/// <summary>
/// Holds a minigame's tuning parameters by name and builds each level's parameters through its
/// current policy, for the level and round type set on it. Ranges are read for a level on the
/// scale 0 .. "max_progress".
/// </summary>
public class ParametersManager
{
	private Dictionary<string, object> m_params = new Dictionary<string, object>();
	protected ParametersPolicy policy;

	public int Level { get; set; }
	public bool InsaneRound { get; set; }

	public void SetParam<T>(string _name, T _value)
	{
		m_params[_name] = _value;
	}

	public T GetParam<T>(string _name)
	{
		return (T)m_params[_name];
	}

	/// <summary>
	/// The value of a range parameter at a level, from its min at level 0 to its max at
	/// "max_progress" and above.
	/// </summary>
	public float GetInterpolatedByLevel(string _name, int _level)
	{
		return GetParam<Range>(_name).InterpolateRange(0f, GetParam<int>("max_progress"), _level);
	}

	/// <summary>
	/// Chooses the policy for the level and round type now set.
	/// </summary>
	public virtual void UpdatePolicy()
	{
	}

	public virtual LevelParams Execute()
	{
		return policy.Execute();
	}
}
