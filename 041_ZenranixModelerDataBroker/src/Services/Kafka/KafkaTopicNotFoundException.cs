/*
 * Exception type that carries only a caller-supplied message.
 */
using System;

namespace Zenranix.Modeler.DataBroker.Services.Kafka {

	public class KafkaTopicNotFoundException : Exception {

		public KafkaTopicNotFoundException(string message) : base(message) { }
	}
}
