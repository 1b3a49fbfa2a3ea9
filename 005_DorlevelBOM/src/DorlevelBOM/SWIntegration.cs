/*
 * Registers and runs the assembly as a SolidWorks add-in. ComRegister creates a key under
 * HKEY_LOCAL_MACHINE named by the class GUID, with a title and description, and ComUnregister
 * deletes it. On load, ConnectToSW stores the application and cookie, gets the command manager,
 * registers this object for callbacks and then builds the task pane, whose host control receives
 * the same application and cookie; DisconnectFromSW removes the pane.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using SolidWorksTools;
using SolidWorksTools.File;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swpublished;
using System.Runtime.InteropServices.ComTypes;
using DorlevelBOM;

namespace DorlevelBOM
{
    [ComVisible(true)]
    public class SWIntegration : ISwAddin
    {
        #region Local Variables

        public SldWorks mSWApplication;
        private int mSWCookie;
        TaskpaneView mTaskpaneView;
        SwTaskpaneHost mTaskpaneHost;
        CommandManager mCommandManager;

        #endregion

        #region SolidWorks Registration

        [ComRegisterFunctionAttribute]
        static void ComRegister(Type t)
        {
            // The {0:b} format writes the GUID inside braces, so the last key name is the braced
            // GUID text.
            string keyPath = string.Format(@"SOFTWARE\SolidWorks\AddIns\{0:b}", t.GUID);
            using (var rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(keyPath))
            {
                rk.SetValue(null, 1);
                rk.SetValue("Title", "DorlevelBOM");
                rk.SetValue("Description", "Dorlevel BOM Extractor");
            }
        }

        [ComUnregisterFunctionAttribute]
        static void ComUnregister(Type t)
        {
            string keyPath = string.Format(@"SOFTWARE\SolidWorks\AddIns\{0:b}", t.GUID);
            // DeleteSubKeyTree throws ArgumentException when the key is absent, so unregistering
            // twice fails.
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(keyPath);
        }


        #endregion

        #region ISwAddin Implementation

        public SWIntegration()
        {
        }

        public bool ConnectToSW(object ThisSW, int Cookie)
        {
            mSWApplication = (SldWorks)ThisSW;
            mSWCookie = Cookie;

            mCommandManager = mSWApplication.GetCommandManager(Cookie);

            //Setup callbacks
            mSWApplication.SetAddinCallbackInfo(0, this, Cookie);
            

            //Setup the task pane
            UISetup();

            return true;
        }

        public bool DisconnectFromSW()
        {
            UITeardown();
            return true;
        }

        #endregion

        #region UI Methods

        void UISetup()
        {
            BitmapHandler iBmp = new BitmapHandler();
            Assembly thisAssembly = System.Reflection.Assembly.GetAssembly(this.GetType());
            
            //--taskpane view

            mTaskpaneView = mSWApplication.CreateTaskpaneView2(iBmp.CreateFileFromResourceBitmap("DorlevelBOM.dorlevel_icon16x18.bmp", thisAssembly), "Dorlevel BOM Extractor");
            // AddControl creates the control from its ProgID string, and the cast throws if that
            // control is not an SwTaskpaneHost. Connect needs mSWApplication and mSWCookie, which
            // is why UISetup runs last in ConnectToSW.
            mTaskpaneHost = (SwTaskpaneHost)mTaskpaneView.AddControl("DorlevelBOM.SWTaskPane_SwAddin", string.Empty);
            mTaskpaneHost.Connect(mSWApplication, mSWCookie);
        }

        /// <summary>
        /// Deletes the pane view and releases its COM wrapper at once rather than waiting for
        /// garbage collection. Without a prior UISetup, mTaskpaneView is null and DeleteView
        /// throws.
        /// </summary>
        void UITeardown()
        {
            mTaskpaneHost = null;
            mTaskpaneView.DeleteView();
            if (Marshal.IsComObject(mTaskpaneView))
                Marshal.ReleaseComObject(mTaskpaneView);
            mTaskpaneView = null;
        }

        #endregion
    }
}
