using SolneTor;
using ManagedInterfaces;
using System;

namespace PostProcessing
{
    public class IPPQItem : BindableObject
    {
        private TormeraItemData itemData;
        protected ManagedSolneTortate itemState;

        public IPPQItem (TormeraItemData data, ManagedSolneTortate state)
        {
            this.itemData = data;
            this.itemState = state;
        }

        public TormeraItemData ItemData
        {
            get { return itemData; }
           
        }

        public ManagedSolneTortate TormeraItem
        {
            get { return itemState; }
        }

        public virtual bool IsActionAllowed(ManagedSolneTortate.Action action)
        {
            return true;
        }
    }
}
