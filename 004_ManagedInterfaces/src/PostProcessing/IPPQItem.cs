/*
 * Bindable wrapper pairing an item's data with its state object; the constructor sets both once
 * and the properties expose them read-only. IsActionAllowed permits every action unless a subclass
 * overrides it.
 */
using SolneTor;
using ManagedInterfaces;
using System;

namespace PostProcessing
{
    public class IPPQItem : BindableObject
    {
        private TormeraItemData itemData;
        protected ManagedSolneTorState itemState;

        public IPPQItem (TormeraItemData data, ManagedSolneTorState state)
        {
            this.itemData = data;
            this.itemState = state;
        }

        public TormeraItemData ItemData
        {
            get { return itemData; }
           
        }

        public ManagedSolneTorState TormeraItem
        {
            get { return itemState; }
        }

        public virtual bool IsActionAllowed(ManagedSolneTorState.Action action)
        {
            return true;
        }
    }
}
