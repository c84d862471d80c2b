using System;

namespace ValleRia.ExpiringAccess {

/// <summary>
/// A feature the player has access to until its expiration date.
/// </summary>
public class ExpiringContent {

	private string m_featureID;
	private DateTime m_expirationDate;

	public ExpiringContent(string _featureID, DateTime _expirationDate) {
		m_featureID = _featureID;
		m_expirationDate = _expirationDate;
	}

	public string FeatureID { get { return m_featureID; } }

	public DateTime ExpirationDate { get { return m_expirationDate; } }

	public override string ToString() {
		return string.Format("[ExpiringContent: FeatureID={0}, ExpirationDate={1}]", FeatureID, ExpirationDate);
	}
}

} // ValleRia.ExpiringAccess
