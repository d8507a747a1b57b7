// The main menu's mail page (EmailClickEvent on emailPanel, which the mail button opens with clickActive):
// the list with its grid, count and empty note, the detail view, the mail template with its labels, and
// the more-games button mainEvent shows or hides.
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the mail page. Its open button and mail button hang under main.mainPanel, so
        /// MainMenu must have created that panel before calling this.
        /// </summary>
        static void MailPage(mainEvent main)
        {
            main.emailObj = Button("emailBtn", main.mainPanel, main, "EmailBtnClick");
            GameObject panel = main.emailPanel = Obj("emailPanel");
            // clickActive on the mail button is given the panel to switch on. The hidden newMail
            // marker is made a child of this same button.
            GameObject mailBtn = Clickable("mailBtn", main.mainPanel);
            mailBtn.AddComponent<clickActive>().activeGameObject = new[] { panel };

            EmailClickEvent mail = main.emailEvent = panel.AddComponent<EmailClickEvent>();
            mail.emailPanel = panel;
            mail.newMailSprite = Hidden("newMail", mailBtn);
            mail.emailScaleTS = Obj("emailScale", panel);
            Tween<TweenScale>(mail.emailScaleTS);
            mail.emailNumLabel = Label("emailNum", mail.emailScaleTS);
            mail.emailIsNull = Obj("emailIsNull", mail.emailScaleTS);
            mail.emailScrollBar = Obj("emailScrollBar", mail.emailScaleTS);
            mail.emailScrollBar.AddComponent<UIScrollBar>();
            // The list is a scroll view holding a vertical grid whose rows are 92 units apart.
            // emailGrid keeps the grid's transform, so rows go under it.
            mail.emailView = Obj("emailView", mail.emailScaleTS);
            mail.emailView.AddComponent<UIScrollView>();
            GameObject grid = Obj("emailGrid", mail.emailView);
            UIGrid layout = grid.AddComponent<UIGrid>();
            layout.arrangement = UIGrid.Arrangement.Vertical;
            layout.cellHeight = 92f;
            mail.emailGrid = grid.transform;

            mail.emailDetailPanel = Obj("emailDetail", mail.emailScaleTS);
            mail.selectMark = Obj("propSelectMark", mail.emailDetailPanel);
            // The detail view has a single prop slot, a clickable object under emailDetail.
            mail.emailProp = new[] { Clickable("emailProp1", mail.emailDetailPanel) };
            Button("getBtn", mail.emailDetailPanel, mail, "getBtn");
            // Close runs closeBtn2 and then closeBtn. Its UIPlayTween targets emailScale, the
            // scaled container that holds the list, the count and the detail view.
            GameObject close = Button("emailCloseBtn", mail.emailScaleTS, mail, "closeBtn2", "closeBtn");
            mail.emailPT = close.AddComponent<UIPlayTween>();
            mail.emailPT.tweenTarget = mail.emailScaleTS;

            // The row template is made by Engine.MakePrefab and kept in newEmailObj. It gets
            // title, sender and date labels and a collider so that rows can be clicked.
            GameObject template = mail.newEmailObj = Engine.MakePrefab("email");
            foreach (string part in new[] { "title", "sender", "date" }) Label(part, template);
            template.AddComponent<BoxCollider>();
            panel.SetActive(false);
        }
    }
}
