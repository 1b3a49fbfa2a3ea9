/*
 * Base model that gathers user-facing notifications and derives validity from them. Each public
 * Add helper forwards a type and text to AddMessage, which appends to the Notifications list that
 * the constructor creates. IsValid reads that same list, so only Error entries make a model
 * invalid, while success, warning and info entries leave it valid.
 */
using System.Collections.Generic;

using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System;
using System.Linq.Expressions;
using System.Linq;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource.Common;
using Dorlevel.Framework.Entity;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using Dorlevel.Framework.Web.UI.Helpers.DorlevelHtmlHelper;
using Dorlevel.Framework.Web.UI.Helpers.Grid;
using System.Linq.Expressions;
using System.Linq;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    public class MBase
    {
        public MBase()
        {
            Notifications = new List<Notification>();
        }

        public bool IsValid
        {
            get 
            {
                // The NotAssigned check is evaluated first, so All only runs when the list is
                // reported as assigned. An empty list passes All anyway.
                return Notifications.NotAssigned() || Notifications.All(x => x.Type != NotificationTypes.Error);
            }
        }

        public List<Notification> Notifications { get; set; }

        #region Notifications

        public void AddError(string message)
        {
            AddMessage(NotificationTypes.Error, message);
        }

        public void AddSuccess(string message)
        {
            AddMessage(NotificationTypes.Success, message);
        }

        public void AddSuccessMessage()
        {
            AddMessage(NotificationTypes.Success, "İşlem başarıyla tamamlandı."); 
        }

        public void AddOperationFaildMessage() {
            AddMessage(NotificationTypes.Error, "İşlem tamamlanamadı.");
        }

        public void AddWarning(string message)
        {
            AddMessage(NotificationTypes.Warning, message);
        }

        public void AddInfo(string message)
        {
            AddMessage(NotificationTypes.Info, message);
        }

        /// <summary>
        /// Appends in call order with no duplicate check. A caller that sets Notifications to null
        /// makes this Add throw.
        /// </summary>
        private void AddMessage(NotificationTypes type, string message)
        {
            Notifications.Add(new Notification
            {
                Type = type,
                Message = message
            });
        }

        #endregion
    }
}
