/*
 * Returns the list that Web.UI.InterfaceList.readList gives for the name "Web.Interface.Task".
 */
using System;
using System.Collections.Generic;

namespace VelbeVio.Task
{
    public class TaskList
    {
        public static List<String> readList()
        {
            return Web.UI.InterfaceList.readList("Web.Interface.Task");
        }
    }
}
