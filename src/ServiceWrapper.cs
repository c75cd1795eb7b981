/*
 * Builds a WCF client channel for contract T over net.tcp with no security, aimed at
 * host:port/service. Before the channel exists, it swaps each operation's data contract serializer
 * behavior for one that adds object[] to the known types of every serializer it creates. The app
 * server in this document applies the same swap to its endpoint, so both ends serialize object[]
 * values alike.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        /// <param name="pStServidor">host:port del servidor de aplicaciones</param>
        /// <param name="pStServicio">nombre del servicio</param>
        public ServiceWrapper(string pStServidor, string pStServicio)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + pStServidor + "/" + pStServicio));
            // The swap has to happen before CreateChannel, which opens the factory, so the
            // serializer behaviors are read with the swap already in place.
            SerializadorArreglos.Aplicar(factory.Endpoint.Contract);
            Channel = factory.CreateChannel();
        }
    }

    /// <summary>
    /// Mono ignora [ServiceKnownType(typeof(object[]))] en las operaciones sincronas, y un object[]
    /// dentro de un object no se (de)serializa; este serializador agrega object[] a los tipos conocidos.
    /// </summary>
    public class SerializadorArreglos : DataContractSerializerOperationBehavior
    {
        public SerializadorArreglos(OperationDescription pOperacion) : base(pOperacion)
        {
        }

        public static void Aplicar(ContractDescription pContrato)
        {
            foreach (OperationDescription operacion in pContrato.Operations)
            {
                // The default behavior is removed first, so each operation ends with a single data
                // contract serializer behavior.
                operacion.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operacion.Behaviors.Add(new SerializadorArreglos(operacion));
            }
        }

        /// <summary>
        /// Both overloads pass through ConArreglos, so whichever one WCF calls gets object[] among
        /// the known types.
        /// </summary>
        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, ConArreglos(knownTypes));
        }

        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return base.CreateSerializer(type, name, ns, ConArreglos(knownTypes));
        }

        private static IList<Type> ConArreglos(IList<Type> pTipos)
        {
            // A null list becomes an empty one. The copy leaves the caller's list untouched. For
            // example, {string} gives {string, object[]}.
            var tipos = new List<Type>(pTipos ?? new Type[0]);
            tipos.Add(typeof(object[]));
            return tipos;
        }
    }
}
