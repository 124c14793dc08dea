/*
 * Answers a help request from the ribbon. It resolves the sender to a ribbon item, either directly
 * or through a tooltip's data context, and gives the host the first chance to handle it. Otherwise
 * it shows the item id with its help source and topic.
 */
using System;

using Autodesk.Windows;

namespace CyroVia
{
    internal class ComponentHostService : IComponentHostService
    {
        #region IComponentHostService Members

        public void InvokeHelp(object sender)
        {
            string itemId = null;
            Uri helpSource = null;
            string helpTopic = null;

            Autodesk.Windows.RibbonItem ribbonItem = null;
            var toolTip = sender as Autodesk.Internal.Windows.ToolTip;
            if (toolTip != null)
                ribbonItem = toolTip.DataContext as RibbonItem;
            else
                ribbonItem = sender as Autodesk.Windows.RibbonItem;

            if (ribbonItem != null)
            {
                itemId = ribbonItem.Id;
                // When the host handles the id, the method returns early and no message appears. A
                // null host skips straight to the message.
                if (Module.HostApplicationServices != null && Module.HostApplicationServices.HandleCommand(ribbonItem.Id))
                    return;
            }

            if (toolTip != null)
            {
                helpSource = toolTip.HelpSource;
                helpTopic = toolTip.HelpTopic;
            }
            else if (ribbonItem != null)
            {
                helpSource = ribbonItem.HelpSource;
                helpTopic = ribbonItem.HelpTopic;
            }

            JanusUtil.ShowMessage(string.Format("Item id: {0}\nHelp source= {1}\nHelp topic= {2}", itemId, helpSource, helpTopic), "Help Invoked");
        }

        #endregion
    }
}
