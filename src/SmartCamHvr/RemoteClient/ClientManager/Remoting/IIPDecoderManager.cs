/*
 * WCF contract to list, save and delete IP decoders and list video types; GetList and Save are
 * published as IPDecoderGetList and IPDecoderSave.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.SmartCamHvr.Client.Data;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract]
    public interface IIPDecoderManager
    {
        [OperationContract]
        void DeleteIPDecoder(IPDecoder value);
        [OperationContract(Name="IPDecoderGetList")]
        List<IPDecoder> GetList();
        [OperationContract]
        List<VideoType> GetVideoTypes();
        [OperationContract(Name="IPDecoderSave")]
        IPDecoder Save(IPDecoder value);
    }
}
