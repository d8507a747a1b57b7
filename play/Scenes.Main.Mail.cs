// The main menu's mail page (EmailClickEvent) and the mail button mainEvent shows or hides.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        static void MailPage(mainEvent main)
        {
            main.emailObj = Button("emailBtn", main.mainPanel, main, "EmailBtnClick");
            main.emailPanel = Obj("emailPanel");
            main.emailPanel.SetActive(false);
        }
    }
}
