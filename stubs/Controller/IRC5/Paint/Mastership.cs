// Stand-in for the paint controller's mastership (a device that is not here): it holds who holds
// each resource domain, as it is set, and raises the domain's Changed event on a change.
using System.Collections.Generic;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint
{
    public class Mastership
    {
        private readonly Dictionary<MastershipResourceDomain, MastershipResource> _resources = new Dictionary<MastershipResourceDomain, MastershipResource>();

        public enum MastershipResourceDomain
        {
            Rapid
        }

        public MastershipResource GetResourceDomain(MastershipResourceDomain domain)
        {
            lock (this._resources)
            {
                MastershipResource resource;
                if (false == this._resources.TryGetValue(domain, out resource))
                {
                    resource = new MastershipResource();
                    this._resources.Add(domain, resource);
                }
                return resource;
            }
        }

        public class MastershipResource
        {
            public event Handler Changed;

            public bool Holdmastership { get; private set; }
            public string Location { get; private set; }
            public string Application { get; private set; }

            public void Set(bool holdmastership, string location, string application)
            {
                this.Holdmastership = holdmastership;
                this.Location = location;
                this.Application = application;
                this.Changed?.Invoke();
            }
        }
    }
}
