/*
 * Chosen skill IDs stored as JSON. Each ID is cast to TypeSkill when read.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class ListSkillChoosed{
	public List<int> listSkillChoosed = new List<int>();
}
