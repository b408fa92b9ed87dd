using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Dialogue triggers freeze the hero while a text box types its pages.</summary>
public class DialogueTests
{
    /// <summary>A text box as the dialogue prefabs hold it: the TextMesh is its second child; MoveUntil and Move slide it in and out.</summary>
    static GameObject TextBox(string name, string texto)
    {
        GameObject box = Scenes.Obj(name, 0, 0, typeof(MoveUntil), typeof(Move), typeof(TextBox)).Inactive();
        box.Get<MoveUntil>().enabled = false;
        box.Get<Move>().enabled = false;
        box.Child("Balao", 0, 0, typeof(Renderer));
        box.Child("Texto", 0, 0, typeof(TextMesh));
        box.Get<TextBox>().texto = texto;
        return box;
    }

    /// <summary>
    /// Walking into the trigger stops Afonso and opens his dialogue (not Didi's); it types two
    /// lines a page, clears, types the rest, destroys itself and hands on to DesativadorDialogoSith,
    /// which lets the hero go.
    /// </summary>
    [Fact]
    public void TriggerFreezesTheHeroWhileHisDialogueTypesItsPages()
    {
        const string l1 = "Entao voce chegou ate aqui...", l2 = "Mas a sua jornada acaba hoje,", l3 = "heroi. Hahaha";
        GameObject dialogo = null, didi = null;
        GameObject hero = Stage.Level("Fase", 0, () =>
        {
            GameObject sith = Scenes.Obj("SithDialogo", 0, 0, typeof(SithDialogoPrimeiraFase)).Inactive();
            var s = sith.Get<SithDialogoPrimeiraFase>();
            s.dialogoAfonso = dialogo = TextBox("DialogoAfonso", l1 + l2 + l3);
            s.dialogoDidi = didi = TextBox("DialogoDidi", l1);
            s.dialogoBeto = TextBox("DialogoBeto", l1);
            var d = Scenes.Obj("Desativador", 0, 0, typeof(DesativadorDialogoSith)).Inactive().Get<DesativadorDialogoSith>();
            d.dialogo1 = s;
            d.sith1 = Scenes.Obj("Sith1", 12, 0, typeof(Move));
            d.sith2 = Scenes.Obj("Sith2", 13, 0, typeof(Move));
            d.sith1.Get<Move>().enabled = d.sith2.Get<Move>().enabled = false;
            d.bossTrigger = Scenes.Obj("BossTrigger", 14, 0).Inactive();
            dialogo.Get<TextBox>().nextText = d.gameObject;
            Scenes.Box("Gatilho", 4, 0, 1, 2, 0, typeof(ActivateTouch)).Get<ActivateTouch>().objeto = sith;
        });
        TextMesh texto = dialogo.transform.GetChild(1).GetComponent<TextMesh>();

        Host.Hold(KeyCode.RightArrow);
        Host.Step(60);
        float x = hero.transform.position.x;
        Assert.True(x > 3 && x < 4);
        Host.Step(60);
        Assert.True(dialogo.activeSelf);
        Assert.False(didi.activeSelf);

        var pages = new List<string>();
        string shown = "";
        for (int i = 0; i < 600 && dialogo != null; i++)
        {
            Host.Step(1);
            if (texto.text.Length < shown.Length) pages.Add(shown);
            shown = texto.text;
        }
        pages.Add(shown);
        Assert.True(dialogo == null);
        Assert.Equal(new[] { l1 + "\n" + l2 + "\n", l3 + "\n" }, pages);
        Assert.Equal(x, hero.transform.position.x, 2);

        Host.Step(200);
        Host.Release(KeyCode.RightArrow);
        Assert.True(hero.transform.position.x > x + 2);
    }

    /// <summary>
    /// Walking into the trigger starts Beto's cutscene: it takes the hero to its spot and holds the
    /// controls while its clip plays; at the clip's end the hero leaves, Beto is put where his
    /// sprite stood and the controls come back.
    /// </summary>
    [Fact]
    public void BetoCutsceneHandsControlToBetoWhenItsClipEnds()
    {
        GameObject cutscene = null, beto = null;
        GameObject hero = Stage.Level("Fase", 0, () =>
        {
            LevelBegin begin = GameObject.Find("LevelBegin").Get<LevelBegin>();
            cutscene = Scenes.Obj("CutsceneBeto", 8, 0).Inactive();
            cutscene.AddComponent<Animation>().playAutomatically = false;
            cutscene.animation.clip = Scenes.Clip("BetoAparece", 1, "RestorePlayers", 1);
            var c = cutscene.AddComponent<BetoFase1Part2>();
            c.player = begin.afonso;
            c.betoPlayer = beto = begin.beto;
            c.betoSprite = cutscene.Child("BetoSprite", 2, 0, typeof(Renderer));
            c.didiDeitado = cutscene.Child("DidiDeitado", -1, 0);
            c.afonsoDeitado = cutscene.Child("AfonsoDeitado", 1, 0);
            c.raioDeLuz1 = cutscene.Child("Raio1", 0, 0).Inactive();
            c.raioDeLuz2 = cutscene.Child("Raio2", 0, 0).Inactive();
            Scenes.Box("Gatilho", 4, 0, 1, 2, 0, typeof(ActivateTouch)).Get<ActivateTouch>().objeto = cutscene;
        });
        Levels.HoldUntil(() => cutscene.activeSelf, 120, KeyCode.RightArrow);
        Host.Step(30);
        Assert.True(PlayerController.stop);

        Host.Step(240);
        Assert.False(hero.activeSelf);
        Assert.True(!PlayerController.stop && AimControl.canShoot);
        Assert.Equal(10, beto.transform.position.x, 2);
        Assert.True(cutscene == null);
    }
}
