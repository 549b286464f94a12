/*
 * Generates per-level CPU tuning stored in a ScriptableObject. GenData, run from the inspector
 * context menu, fills nine CpuProperty entries that FsmCpu indexes by bot level. Move speed and
 * jump force rise and the skill interval falls with each level. Skills are dealt round-robin from
 * a fixed list of six.
 */
using System;
using UnityEngine;

public class CpuData : ScriptableObject
{
    public CpuProperty[] property;

    [ContextMenu("Gen Data")]
    public void GenData()
    {
        // Nine levels, indices 0 to 8. Level i gets moveSpeed 4 + 0.5i, jumpForce 10 + 0.7i and
        // interval 20 - i, so level 8 gets 8, 15.6 and 12.
        property = new CpuProperty[9];

        float moveSpeed = 4;
        float jumpForce = 10;
        float timeDistanceSkillSpecial = 20;

        int indexSkill = 0;

        TypeSkill[] allSkillInGame = new TypeSkill[6]
        {
            TypeSkill.SkillShoot, TypeSkill.SkillMiniatureOpps, TypeSkill.SkillGoalLarge, 
            TypeSkill.SkillFreezeOpps, TypeSkill.SkillGiantPlayer, TypeSkill.SkillGoalSmall
        };

        for (int i = 0; i < property.Length; i++) {
            CpuProperty cpuProperty = new CpuProperty();

            cpuProperty.moveSpeed = moveSpeed;
            cpuProperty.jumpForce = jumpForce;
            cpuProperty.timeDistanceSkillSpecial = timeDistanceSkillSpecial;
            moveSpeed += 0.5f;
            jumpForce += 0.7f;
            timeDistanceSkillSpecial -= 1f;

            if (i <= 2) {
                cpuProperty.listTypeSkillUse = new TypeSkill[2];
            }
            else if (i <= 5) {
                cpuProperty.listTypeSkillUse = new TypeSkill[4];
            }
            else {
                cpuProperty.listTypeSkillUse = allSkillInGame;
            }

            // indexSkill carries across levels. Levels 0-2 take skills (0,1), (2,3) and (4,5);
            // level 3 gets 0-3, level 4 gets 4,5,0,1 and level 5 gets 2-5. Levels 6-8 share the
            // full list array itself, and since the cycle is back at 0, each element is rewritten
            // with its own value.
            for (int j = 0; j < cpuProperty.listTypeSkillUse.Length; j++) {
                cpuProperty.listTypeSkillUse[j] = allSkillInGame[indexSkill];
                indexSkill++;
                if (indexSkill >= allSkillInGame.Length) {
                    indexSkill = 0;
                }
            }
           
            property[i] = cpuProperty;
        }
    }
}

[Serializable]
public class CpuProperty
{
    public float    moveSpeed;
    public float    jumpForce;
    /// <summary>
    /// The default of 3 applies only to entries not produced by GenData, which sets this field for
    /// every level.
    /// </summary>
    public float    timeDistanceSkillSpecial = 3;

    public TypeSkill[] listTypeSkillUse;
}
