using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Game scene's skill part: on the HUD, the three buttons of the chosen skills (GamePlayUI shows
/// one per chosen skill) and the panel with one button per skill. CharacterSkillManager and the
/// effects the skills show are built with the characters, the ball, the goals and the clock.
/// </summary>
public static partial class GameScene
{
    static partial void BuildSkills(Transform canvas, GameController game, GamePlayUI ui)
    {
        Transform hud = ui.panelsGamePlay.panelHUD.transform;
        for (int i = 0; i < ui.groupButtonSkills.Length; i++)
        {
            string n = (i + 1).ToString();
            Button button = SceneTools.Button("ButtonUseSkill" + n, hud);
            ButtonUseSkill skill = button.gameObject.AddComponent<ButtonUseSkill>();
            button.onClick.AddListener(skill.UseSkill);
            skill.thisButton = button;
            skill.iconSkill = SceneTools.Picture("iconSkill" + n, button.transform);
            // The cooldown's fill, shown from the first use.
            skill.shadow = SceneTools.Picture("shadowSkill" + n, button.transform);
            skill.shadow.type = Image.Type.Filled;
            skill.shadow.gameObject.SetActive(false);
            ui.groupButtonSkills[i] = skill;
        }

        // Named after the skills: ButtonSkillShoot, ButtonSkillGoalSmall, ...
        PanelButtonSkill panel = SceneTools.Add<PanelButtonSkill>("PanelButtonSkill", hud);
        UnityAction[] fire = { panel.ButtonSkillShoot, panel.ButtonSkillSmalGoal, panel.ButtonSkillLargeGoal, panel.ButtonSkillFreezeBall,
            panel.ButtonSkillFreezeCharacter, panel.ButtonSkillTimeExtra, panel.ButtonSkillGiant, panel.ButtonSkillMiniatureOpps };
        for (int i = 0; i < fire.Length; i++)
            SceneTools.Button("Button" + (TypeSkill)i, panel.transform, fire[i]);
    }
}
