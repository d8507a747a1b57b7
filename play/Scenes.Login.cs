// The title screen (LoginEvent): a tap anywhere starts; the guide's camera, the music and the quit
// dialog (QuitPanelEvent). The guide comes first: its Awake may wipe an unfinished save.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void Login()
        {
            Guide(null);
            Obj("UCIndiaSDK").AddComponent<UCIndiaSDK>();
            Obj("Music").AddComponent<AudioManager>();
            GameObject title = Clickable("title", null);
            LoginEvent login = title.AddComponent<LoginEvent>();

            GameObject quit = login.quitPanel = Obj("QuitPanel");
            QuitPanelEvent quitEvent = Obj("quitEvent").AddComponent<QuitPanelEvent>();
            quitEvent.QuitPanel = quit;
            quitEvent.quitScale = QuitDialog(quit, quitEvent, "QuitPanelCanel", "QuitPanelSure", out quitEvent.cancelTween);
        }
    }
}
