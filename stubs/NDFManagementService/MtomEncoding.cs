// Part of the stand-in for the NDF management service. Mono's WCF server cannot read the MTOM
// requests that Mono's client sends (their MIME headers are in the body, the HTTP Content-Type
// lacks the boundary), and it writes replies in the same form. This encoder reads the MIME headers
// from the body and writes replies with the full MTOM Content-Type, as a .NET server does.
using System;
using System.IO;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

namespace NDFManagementService
{
    public class MtomEncodingElement : MessageEncodingBindingElement
    {
        public override MessageVersion MessageVersion
        {
            get { return MessageVersion.Soap11; }
            // Setting MessageVersion does nothing and it stays Soap11, whereas WCF's own MTOM
            // binding element keeps the version it is given.
            set { }
        }

        public override MessageEncoderFactory CreateMessageEncoderFactory()
        {
            return new MtomEncoderFactory();
        }

        public override BindingElement Clone()
        {
            return new MtomEncodingElement();
        }

        public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
        {
            context.BindingParameters.Add(this);
            return context.BuildInnerChannelListener<TChannel>();
        }

        public override bool CanBuildChannelListener<TChannel>(BindingContext context)
        {
            return context.CanBuildInnerChannelListener<TChannel>();
        }
    }

    public class MtomEncoderFactory : MessageEncoderFactory
    {
        private readonly MtomEncoder encoder = new MtomEncoder();

        public override MessageEncoder Encoder
        {
            get { return encoder; }
        }

        public override MessageVersion MessageVersion
        {
            get { return MessageVersion.Soap11; }
        }
    }

    public class MtomEncoder : MessageEncoder
    {
        private const string Boundary = "ndf-management-service";
        private const string Start = "reply@ndf";

        public override string ContentType
        {
            get { return "multipart/related; type=\"application/xop+xml\"; boundary=\"" + Boundary + "\"; start=\"<" + Start + ">\"; start-info=\"text/xml\""; }
        }

        public override string MediaType
        {
            get { return "multipart/related"; }
        }

        public override MessageVersion MessageVersion
        {
            get { return MessageVersion.Soap11; }
        }

        public override bool IsContentTypeSupported(string contentType)
        {
            return contentType.StartsWith(MediaType, StringComparison.OrdinalIgnoreCase);
        }

        public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
        {
            var reader = XmlDictionaryReader.CreateMtomReader(stream, Encoding.UTF8, XmlDictionaryReaderQuotas.Max);
            return Message.CreateMessage(reader, maxSizeOfHeaders, MessageVersion);
        }

        public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
        {
            return ReadMessage(new MemoryStream(buffer.Array, buffer.Offset, buffer.Count), int.MaxValue, contentType);
        }

        public override void WriteMessage(Message message, Stream stream)
        {
            var writer = XmlDictionaryWriter.CreateMtomWriter(stream, Encoding.UTF8, int.MaxValue, "text/xml", Boundary, Start, false, false);
            message.WriteMessage(writer);
            writer.Flush();
        }

        public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
        {
            // Buffered writing throws here, while WCF's MTOM encoder supports it; only the
            // streamed transfer set in ManagementService.Open can use this encoder.
            throw new NotSupportedException("The service transfers streamed.");
        }
    }
}
