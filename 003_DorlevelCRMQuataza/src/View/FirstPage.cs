/*
 * Builds the toolbar buttons for a page. There are six icon-with-text entries: announcements,
 * workflow setup, record merging, notification setup, related history and document opening. Each
 * takes its label from a local resource manager and runs a client-side script when clicked. The
 * page's view mode sets a single flag that controls the visibility of all six at once. The method
 * overrides a base hook and returns the buttons as an array in the order they were added.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Dorlevel.CRM.Main.Models;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Main.Areas.BELRORAEntityAuxiliary.ViewData;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Web.Models;
using Dorlevel.CRM.Web.Models.Grid;
using Dorlevel.CRM.Business;
using Tables = Dorlevel.CRM.Common.Enumerator.TablesEnum;
using EntityType = Dorlevel.CRM.Common.Enumerator.EntityEnum;
using Resources = Dorlevel.CRM.Resource;
using System.Web.Mvc;
using Enumerator = Dorlevel.CRM.Common.Enumerator;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity.Customization;
using Dorlevel.CRM.Common.Business;
using NHibernate.SqlCommand;
using Dorlevel.CRM.Dto;
using DataAccess = Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Web.Areas.Barter.Models;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Main.Models.CreateContracts;
using Dorlevel.CRM.Common;
using System.Data.OleDb;

namespace Dorlevel.CRM.Quataza.View
{
    public partial class FirstPage
    {

        #region properties
        #endregion
        #region columns
        #endregion

        #region private methods
        #region override methods
        protected override ButtonView[] PerpareButtonViews()
        {
            List<ButtonView> buttons = new List<ButtonView>();

            // One flag drives every button's IsVisible. It is true by default and false only in
            // View mode, so the View mode shows none of these actions.
            bool extendedMenuVisible = true;

            // Search, Update and any other mode leave the flag true; only View changes it.
            switch (Source.PageViewMode)
            {
                case Dorlevel.CRM.DataAccess.ViewModeEnum.Search:
                    break;
                case Dorlevel.CRM.DataAccess.ViewModeEnum.Update:
                    break;
                case Dorlevel.CRM.DataAccess.ViewModeEnum.View:
                    extendedMenuVisible = false;
                    break;
                default:
                    break;
            }

            // The label comes from this.LocalResourceManager and the tooltip from
            // Source.LocalResourceManager, using the same key; every button below follows that
            // split.
            buttons.Add(new ButtonView
            {
                ActionName = this.LocalResourceManager.GetString("Announcements"),
                ButtonClassList = new List<string> { "btnExtendedMenu announcementsButton" },
                AccessKey = "A",
                ButtonType = ButtonViewTypeEnum.IconWithText,
                ImageClassName = "announcementsButton",
                IsVisible = extendedMenuVisible,
                OnClientClick = "OpenAnnouncements();",
                ToolTipText = Source.LocalResourceManager.GetString("Announcements")
            });

            // Scripts that act on chosen records call SelectBusinesses($(this)) first, so the
            // selection is gathered before the action function runs. Announcements and
            // RelatedHistory skip that step.
            buttons.Add(new ButtonView
            {
                ActionName = this.LocalResourceManager.GetString("WorkflowSetup"),
                ButtonClassList = new List<string> { "btnExtendedMenu workflowLogButton" },
                AccessKey = "W",
                ButtonType = ButtonViewTypeEnum.IconWithText,
                ImageClassName = "workflowLogButton",
                IsVisible = extendedMenuVisible,
                OnClientClick = "SelectBusinesses($(this));WFProcessFromGridAction();",
                ToolTipText = Source.LocalResourceManager.GetString("WorkflowSetup")
            });

            // The merge and document buttons carry only their own CSS class, without the
            // btnExtendedMenu class that the other four share.
            buttons.Add(new ButtonView
            {
                ActionName = this.LocalResourceManager.GetString("MergeRecords"),
                ButtonClassList = new List<string> { "btnMergeRecords" },
                AccessKey = "W",
                ButtonType = ButtonViewTypeEnum.IconWithText,
                ImageClassName = "mergeRecordsButton",
                IsVisible = extendedMenuVisible,
                OnClientClick = "SelectBusinesses($(this));MergeRecordScreen();",
                ToolTipText = Source.LocalResourceManager.GetString("MergeRecords")
            });

            // On the four extended-menu buttons, ImageClassName matches the second CSS class, so
            // icon and style key off one name.
            buttons.Add(new ButtonView
            {
                ActionName = this.LocalResourceManager.GetString("NotificationSetup"),
                ButtonClassList = new List<string> { "btnExtendedMenu notificationButton" },
                AccessKey = "N",
                ButtonType = ButtonViewTypeEnum.IconWithText,
                ImageClassName = "notificationButton",
                IsVisible = extendedMenuVisible,
                OnClientClick = "SelectBusinesses($(this));OpenNotification();",
                ToolTipText = Source.LocalResourceManager.GetString("NotificationSetup")
            });

            // Opens related history directly, without gathering a selection first.
            buttons.Add(new ButtonView
            {
                ActionName = this.LocalResourceManager.GetString("RelatedHistory"),
                ButtonClassList = new List<string> { "btnExtendedMenu relatedHistoryButton" },
                AccessKey = "T",
                ButtonType = ButtonViewTypeEnum.IconWithText,
                ImageClassName = "relatedHistoryButton",
                IsVisible = extendedMenuVisible,
                OnClientClick = "OpenRelatedHistory();",
                ToolTipText = Source.LocalResourceManager.GetString("RelatedHistory")
            });

            buttons.Add(new ButtonView
            {
                ActionName = this.LocalResourceManager.GetString("DocumentOpening"),
                ButtonClassList = new List<string> { "btnDocumentOpening" },
                AccessKey = "W",
                ButtonType = ButtonViewTypeEnum.IconWithText,
                ImageClassName = "documentsButton",
                IsVisible = extendedMenuVisible,
                OnClientClick = "SelectBusinesses($(this));DocumentOpening();",
                ToolTipText = Source.LocalResourceManager.GetString("DocumentOpening")
            });

            // ToArray copies the list, so each call returns a fresh array in insertion order.
            return buttons.ToArray();
        }
        #endregion
        #endregion
    }
}
