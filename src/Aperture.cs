/*
 * Animates a set of sprites between a closed pose, where all of them sit at the local origin with
 * no rotation, and an open pose, where each takes a fixed local position and Z angle matched by
 * list index. The ease type and duration are read from game settings at construction. Open moves
 * to absolute positions but rotates by a relative angle, and Close reverses both. A correct open
 * pose therefore depends on starting from the closed rotation set by CloseImmediately and on
 * alternating Open and Close.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;

public class Aperture {

	private const int NUM_APERTURES = 5;
	private IList<UISprite> m_appertures;
	private IList<Vector3> m_apperturePositions;
	private IList<Vector3> m_appertureRotations;

	private Interpolation.type m_appertureSlideEase;
	private float m_animDur;

	public Aperture(IEnumerable<UISprite> _sprites) {
		m_appertures = _sprites.ToList();

		SetupVariables();		
		SetupPositions();
		SetupRotations();
	}

	/// <summary>
	/// Collects the UISprites under the parent. The order they come back in decides which fixed
	/// position and angle each sprite gets.
	/// </summary>
	public Aperture(Transform _parent) : this(_parent.GetComponentsInChildren<UISprite>().ToList()){}

	#region Setup

	/// <summary>
	/// Gets the variables from the game setup.
	/// </summary>
	private void SetupVariables() {
		// Enum.Parse throws if the setting does not name a member of Interpolation.type.
		m_appertureSlideEase = (Interpolation.type)Enum.Parse(typeof(Interpolation.type), Vars.i.GetString("petbot_panel_apperture_slide_ease"));
		m_animDur = Vars.i.GetFloat ("petbot_panel_apperture_time");
	}

	/// <summary>
	/// Sets up the apperture final positions.
	/// </summary>
	private void SetupPositions() {
		// The capacity is only a hint. Five entries are added in a fixed order, and Open, Close
		// and OpenImmediately index them by sprite position, so more than five sprites would index
		// past the end.
		m_apperturePositions = new List<Vector3>(m_appertures.Count);
		
		m_apperturePositions.Add(new Vector3(54, 32, 0));
		m_apperturePositions.Add(new Vector3(43, -43, 0));
		m_apperturePositions.Add(new Vector3(-24, -58, 0));
		m_apperturePositions.Add(new Vector3(-62, 6, 0));
		m_apperturePositions.Add(new Vector3(-9, 64, 0));
	}

	/// <summary>
	/// Sets up the rotation for the appertures
	/// </summary>
	private void SetupRotations() {
		m_appertureRotations = new List<Vector3>(m_appertures.Count);
		
		m_appertureRotations.Add(new Vector3(0, 0, 47f));
		m_appertureRotations.Add(new Vector3(0, 0, 43f));
		m_appertureRotations.Add(new Vector3(0, 0, 49f));
		m_appertureRotations.Add(new Vector3(0, 0, 48f));
		m_appertureRotations.Add(new Vector3(0, 0, 43f));
	}

	#endregion
	
	public void CloseImmediately() {
		foreach (UISprite aperture in m_appertures) {
			// Position and rotation are both reset, so Open's relative rotation starts from zero.
			aperture.transform.localPosition = Vector3.zero;
			aperture.transform.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Sets an absolute rotation, unlike Open, so it gives the open pose whatever the current
	/// rotation is.
	/// </summary>
	public void OpenImmediately() {
		for (int i = 0; i < m_appertures.Count; i++) {
			m_appertures[i].transform.localPosition = m_apperturePositions[i];
			m_appertures[i].transform.localRotation = Quaternion.Euler(m_appertureRotations[i]);
		}
	}

	/// <summary>
	/// MoveTo targets an absolute position while RotateBy adds the angle. Starting from zero
	/// rotation, sprite 0 ends at 47 degrees; starting already open, it would end at 94.
	/// </summary>
	public void Open() {		
		for (int i = 0; i < m_appertures.Count; i++) {
			Vector3 finalPos = m_apperturePositions[i];
			float finalRot = m_appertureRotations[i].z;

			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_animDur, finalPos), m_appertureSlideEase), m_appertures[i].gameObject);
			Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(m_animDur, finalRot), m_appertureSlideEase), m_appertures[i].gameObject);
		}
	}

	/// <summary>
	/// Rotating by the negated angle undoes exactly what Open added, returning each sprite to its
	/// earlier rotation.
	/// </summary>
	public void Close() {
		for (int i = 0; i < m_appertures.Count; i++) {
			float finalRot = m_appertureRotations[i].z;

			Anims.Perform(new Anims.ActionEase(new Anims.MoveTo(m_animDur, Vector3.zero), m_appertureSlideEase), m_appertures[i].gameObject);
			Anims.Perform(new Anims.ActionEase(new Anims.RotateBy(m_animDur, -finalRot), m_appertureSlideEase), m_appertures[i].gameObject);
		}
	}

	/// <summary>
	/// Exposed so callers can wait for an Open or Close animation to finish.
	/// </summary>
	public float AnimDur {
		get {
			return m_animDur;
		}
	}
}
