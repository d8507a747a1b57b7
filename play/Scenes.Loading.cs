// The loading screen (LoadingEvent): its progress bar and tip label.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void Loading()
        {
            Obj("UCIndiaSDK").AddComponent<UCIndiaSDK>();
            GameObject ui = Obj("loadingUI");
            LoadingEvent loading = ui.AddComponent<LoadingEvent>();
            loading.progress = Obj("progress", ui).AddComponent<UIProgressBar>();
            loading.tipsText = Label("tipsText", ui);
        }
    }
}
