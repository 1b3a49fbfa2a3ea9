/*
 * Name and byte length of a remote file, without its content, as listed in GetAssembliesResponse;
 * Length is a long, so files over 2 GB fit.
 */
using System;
using System.Runtime.Serialization;

namespace NDF.Service.Shared.DTO
{
    [Serializable()]
    [DataContract(Name = "remoteFileInfo",  Namespace = "http://www.vendor.example/ndf")]
    public class RemoteFileInfoDTO
    {
        [DataMember(Name = "fileName")]
        public string FileName
        {
            get;
            set;
        }

        [DataMember(Name = "length")]
        public long Length
        {
            get;
            set;
        }
    }
}
