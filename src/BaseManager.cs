/*
 * Base for GlobalControl's managers: keeps the owning GlobalControl for subclasses and supplies
 * empty Awake, Start and Update hooks.
 */
namespace DigitalColoring
{
    public class BaseManager
    {
        protected GlobalControl globalControl;

        public BaseManager(GlobalControl globalControl)
        {
            this.globalControl = globalControl;
        }

        public virtual void Awake() { }

        public virtual void Start() { }

        public virtual void Update() { }
    }
}
