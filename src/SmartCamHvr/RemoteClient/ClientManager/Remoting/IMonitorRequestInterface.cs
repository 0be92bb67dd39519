/*
 * WCF service contract for listing and adding or removing executables by name, rebooting several
 * targets with a username and password, and a ping that carries a token string. No operation sets
 * a Name, so each wire operation name is the method name itself. Renaming a method therefore
 * changes what remote peers must call, and adding an overload would need an explicit Name to keep
 * names unique.
 */
using System.Collections.Generic;
using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;
using BelriMex.SmartCamHvr.Client.Data;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    [System.ServiceModel.ServiceContract]
    public interface IMonitorRequestInterface
    {
        [System.ServiceModel.OperationContract]
        List<string> Request_Get_Monitored_Apps();
        [System.ServiceModel.OperationContract]
        bool Request_Add_Executable(string executable_path, string executable_name, string arguments);
        [System.ServiceModel.OperationContract]
        bool Request_Remove_Executable(string executable_name);
        [System.ServiceModel.OperationContract]
        void Reboot_HVR(string username, string password);
        [System.ServiceModel.OperationContract]
        void Reboot_PVM(string username, string password);
        [System.ServiceModel.OperationContract]
        void Reboot_Recorder(string username, string password);
        [System.ServiceModel.OperationContract]
        void Reboot_App(string username, string password, string app_binary);
        [System.ServiceModel.OperationContract]
        void BelriMexMonitorPing(string myToken);
    }
}
