/*
 * Supplies the default insane activation policy type as a read-only property.
 */
using UnityEngine;


namespace ZENLALIA
{
	public interface IDefaultInsanePolicyProvider
	{
		InsaneActivationPolicyType InsaneActivationPolicy
		{
			get;
		}
	}
}
