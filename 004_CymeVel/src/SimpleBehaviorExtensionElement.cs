/*
 * Configuration element that lets WCF configuration attach SimpleEndpointBehavior to an endpoint;
 * each CreateBehavior call returns a new behavior instance.
 */
using System;
using System.ServiceModel.Configuration;

namespace CymeVel
{
    public class SimpleBehaviorExtensionElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get
            {
                return typeof(SimpleEndpointBehavior);

            }
        }

        protected override object CreateBehavior()
        {
            return new SimpleEndpointBehavior();
        }
    }
}
