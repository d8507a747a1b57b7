// Effects and camera. The effect prefabs the battle instantiates, the hurt flash's edges, main's UI
// camera, showcase camera and clipped mail list.
using UnityEngine;
using static Play.BattleScene;

namespace Play
{
    public static class Effects
    {
        /// <summary>
        /// Prefabs_Skill/Z1_Skill_Start, what a weapon skill puts up as it starts (Weapon.SkillOnceOption, in the
        /// skill's slow motion): a particle whose delay and lifetime time the camera's blur.
        /// Prefabs_Skill/Z1_NBomb_Effect, the nuke's blast (BossBomb): a white flash, a ring that stays with the
        /// blast, smoke and a light left where it went off, and fire whose particles last ten seconds.
        /// </summary>
        public static void Register()
        {
            GameObject start = Prefabs.Make("Prefabs_Skill/Z1_Skill_Start");
            GameObject blur = Obj("Blur", start.transform);
            ParticleSystem particle = blur.AddComponent<ParticleSystem>();
            particle.startDelay = 0.1f;
            particle.startLifetime = 1.5f;
            blur.AddComponent<BlurCameraTime>().shader = Shader.Find("Hidden/BlurEffectConeTap");

            Transform bomb = Prefabs.Make("Prefabs_Skill/Z1_NBomb_Effect").transform;
            GameObject flash = Obj("Flash", bomb);
            GUITexture screen = flash.AddComponent<GUITexture>();
            screen.enabled = false;
            WaitFrame wait = flash.AddComponent<WaitFrame>();
            wait.time = 0.2f;
            wait.texture = screen;
            DC_CubeCreatGen ring = Obj("Ring", bomb).AddComponent<DC_CubeCreatGen>();
            ring.m_cube = Engine.MakePrefab("Z1_NBomb_Ring");
            ring.startTime = 0.3f;
            DC_CubeCreatGen02 smoke = Obj("Smoke", bomb).AddComponent<DC_CubeCreatGen02>();
            smoke.m_cube = Engine.MakePrefab("Z1_NBomb_Smoke").transform;
            smoke.startTime = 0.6f;
            Obj("Light", bomb).AddComponent<prefabsCreat>().m_prefab = Engine.MakePrefab("Z1_NBomb_Light").transform;
            GameObject fire = Obj("Fire", bomb);
            fire.AddComponent<SetTime>().particles = new[] { Obj("Flame", fire.transform).AddComponent<ParticleSystem>(), Obj("Embers", fire.transform).AddComponent<ParticleSystem>() };
        }

        /// <summary>
        /// The battle's hurt flash (LevelClickEvent.hurtShow): a red edge at each side that slides in from off the
        /// screen (HUD pixels; the UI root puts 240 of them in a world unit), fading in by its world x.
        /// </summary>
        public static void HurtEdges(GameObject hurtShow)
        {
            foreach (warningAlpha.Direction dir in new[] { warningAlpha.Direction.LEFT, warningAlpha.Direction.RIGHT })
            {
                float side = dir == warningAlpha.Direction.LEFT ? -1f : 1f;
                GameObject edge = Obj(dir == warningAlpha.Direction.LEFT ? "EdgeLeft" : "EdgeRight", hurtShow.transform, new Vector3(520f * side, 0f, 0f));
                edge.layer = Layers.UI;
                edge.AddComponent<UISprite>().color = Color.red;
                TweenPosition slide = edge.AddComponent<TweenPosition>();
                slide.from = edge.transform.localPosition;
                slide.to = new Vector3(360f * side, 0f, 0f);
                slide.duration = 0.2f;
                edge.AddComponent<warningAlpha>().dir = dir;
            }
        }

        /// <summary>
        /// main: NGUI's camera (UICamera.currentCamera), the camera that a drag turns around the showcase weapons
        /// (ArmoryEvent puts them at x 0.64, y 0.56), and the mail list's clipped panel, which follows the mail
        /// page's scale with its clip region, position and grid (the values are those of page scale 1).
        /// </summary>
        public static void Main(mainEvent main)
        {
            GameObject ui = Obj("UI Camera", null, new Vector3(0f, 0f, -10f));
            Camera uiCamera = ui.AddComponent<Camera>();
            uiCamera.orthographic = true;
            uiCamera.orthographicSize = 1f;
            ui.AddComponent<UICamera>();

            Transform show = Obj("WeaponShow", null, new Vector3(0.64f, 0.56f, 0.4f)).transform;
            GameObject cam = Obj("ShowCamera", null, new Vector3(0.64f, 1.2f, -2.4f));
            cam.transform.LookAt(show);
            cam.AddComponent<Camera>();
            cam.AddComponent<DragCameraAround>().target = show;

            EmailClickEvent mail = main.emailEvent;
            mail.emailView.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, -20f, 400f, 300f);
            ScreenScaleForUI scale = mail.emailView.AddComponent<ScreenScaleForUI>();
            scale.trans = main.emailPanel.transform;
            scale.grid = mail.emailGrid;
        }
    }
}
