/*
 * Subclass of ChangeDisplayInfo whose Start, OnEnable and OnDisable only call the base versions,
 * adding no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using ObserverFramework;
using CodeStage.AntiCheat.ObscuredTypes;


	public class PanelChangeDisplayInfo : ChangeDisplayInfo {

		public override void Start () {
			base.Start();

		}

		public override void OnEnable () {
			base.OnEnable();
		}

		public override void OnDisable () {
			base.OnDisable();
		}
	}
