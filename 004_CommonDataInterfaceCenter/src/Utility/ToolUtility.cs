/*
 * Returns the logging and messaging tool. It is taken from CommonFields when set, and otherwise
 * created by reflection from the assembly at the "url" config entry, using the "classNameTool"
 * class name.
 */
using System;
using System.Reflection;
using HSUCF.Tools;
using CommonDataInterfaceCenter.Interface;

namespace CommonDataInterfaceCenter.Utility
{
    public class ToolUtility
    {
        private static IToolInterface toolInterface;

        public static IToolInterface getToolInstance()
        {
            // As in TradeUtility, the field is reread from CommonFields on each call.
            toolInterface = CommonFields.toolInterface;
            if (toolInterface == null)
            {
                string url = CommonFields.ReadConfig("url");
                string className = CommonFields.ReadConfig("classNameTool");
                Assembly tradeAssembly = Assembly.LoadFrom(url);
                toolInterface = (IToolInterface)Activator.CreateInstance(tradeAssembly.GetType(className));
            }
            return toolInterface;
        }
    }
}
