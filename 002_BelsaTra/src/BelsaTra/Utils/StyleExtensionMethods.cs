/*
 * Merges one WPF Style into another in place, so the target ends up with the source's setters,
 * triggers and resources layered over its own. The source's BasedOn chain is merged first, so the
 * source's own entries then override the ones it inherits. Each setter or trigger takes the place
 * of a matching entry of the same kind at the same index, or is added at the end when nothing
 * matches. Resources are copied key by key, and merged dictionaries are added once.
 */
using System.Windows;

namespace BelsaTra.Utils
{
    public static class StyleExtensionMethods
    {
        /// <summary>
        /// toStyle must not be sealed, which WPF does once a style is in use. The steps below
        /// change its TargetType, Setters, Triggers or Resources, and a sealed Style rejects those
        /// changes.
        /// </summary>
        public static void Merge( this Style toStyle, Style fromStyle )
        {
            if ( toStyle == null )
                throw new System.ArgumentNullException( "toStyle" );
            if ( fromStyle == null )
                throw new System.ArgumentNullException( "fromStyle" );

            // The target type can only become more specific. Merging a Button style into a Control
            // style makes the target a Button style, while merging a Control style into a Button
            // style keeps Button.
            if ( toStyle.TargetType.IsAssignableFrom( fromStyle.TargetType ) )
                toStyle.TargetType = fromStyle.TargetType;

            // The base style is merged before the source's own setters. So when a property is set
            // both in the base and in the source, the target ends with the source's value.
            if ( fromStyle.BasedOn != null )
                toStyle.Merge( fromStyle.BasedOn );

            foreach ( SetterBase setterBase_From in fromStyle.Setters )
                MergeAllTypesOfSetters( toStyle, setterBase_From );

            foreach ( TriggerBase triggerBase_From in fromStyle.Triggers )
                MergeAllTypesOfTriggers( toStyle, triggerBase_From );

            // Keys that already exist in the target are overwritten by the source's values.
            foreach ( object key in fromStyle.Resources.Keys )
                toStyle.Resources[ key ] = fromStyle.Resources[ key ];

            // Dictionaries already in the list are skipped, so merging the same style twice
            // doesn't add them twice.
            foreach ( ResourceDictionary resourceDictionary_From in fromStyle.Resources.MergedDictionaries )
                if ( !toStyle.Resources.MergedDictionaries.Contains( resourceDictionary_From ) )
                    toStyle.Resources.MergedDictionaries.Add( resourceDictionary_From );
        }

        private static void MergeAllTypesOfSetters( Style toStyle, SetterBase setterBase_From )
        {
            // The |= operator runs both attempts, but each one accepts only its own setter type,
            // so at most one replaces anything. A setter that matches nothing is added at the end.
            bool mergeSucceeded = false;
            mergeSucceeded |= TryMergeSetter( toStyle, setterBase_From );
            mergeSucceeded |= TryMergeEventSetter( toStyle, setterBase_From );

            if ( !mergeSucceeded )
                toStyle.Setters.Add( setterBase_From );
        }

        private static void MergeAllTypesOfTriggers( Style toStyle, TriggerBase triggerBase_From )
        {
            // Triggers other than Trigger, EventTrigger and MultiTrigger, such as DataTrigger,
            // never match and so are always added at the end.
            bool mergeSucceeded = false;
            mergeSucceeded |= TryMergeTrigger( toStyle, triggerBase_From );
            mergeSucceeded |= TryMergeEventTrigger( toStyle, triggerBase_From );
            mergeSucceeded |= TryMergeMultiTrigger( toStyle, triggerBase_From );

            if ( !mergeSucceeded )
                toStyle.Triggers.Add( triggerBase_From );
        }

        private static bool TryMergeSetter( Style toStyle, SetterBase setterBase_From )
        {
            // Setters match on the dependency property alone, and TargetName is not compared. Only
            // the first match is replaced.
            if ( setterBase_From is Setter )
            {
                Setter setter_From = setterBase_From as Setter;
                for ( int i = 0; i < toStyle.Setters.Count; i++ )
                {
                    Setter setter = toStyle.Setters[ i ] as Setter;

                    if ( setter != null && setter.Property == setter_From.Property )
                    {
                        toStyle.Setters[ i ] = setterBase_From;
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool TryMergeEventSetter( Style toStyle, SetterBase setterBase_From )
        {
            if ( setterBase_From is EventSetter )
            {
                EventSetter eventSetter_From = setterBase_From as EventSetter;
                for ( int i = 0; i < toStyle.Setters.Count; i++ )
                {
                    EventSetter eventSetter = toStyle.Setters[ i ] as EventSetter;

                    // Event setters match on the routed event alone, and only the first one found
                    // is replaced.
                    if ( eventSetter != null && eventSetter.Event == eventSetter_From.Event )
                    {
                        toStyle.Setters[ i ] = setterBase_From;
                        return true;
                    }
                }
            }

            return false;
        }

        //Trigger derives from TriggerBase, EventTrigger derives from TriggerBase but not Trigger

        private static bool TryMergeTrigger( Style toStyle, TriggerBase triggerBase_From )
        {
            // A Trigger matches only when both its property and its value are equal, so
            // IsMouseOver=True and IsMouseOver=False stay as separate triggers.
            if ( triggerBase_From is Trigger )
            {
                Trigger trigger_From = triggerBase_From as Trigger;
                for ( int i = 0; i < toStyle.Triggers.Count; i++ )
                {
                    Trigger trigger = toStyle.Triggers[ i ] as Trigger;

                    if ( trigger != null && trigger.Property == trigger_From.Property && object.Equals( trigger.Value, trigger_From.Value ) )
                    {
                        toStyle.Triggers[ i ] = triggerBase_From;
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool TryMergeEventTrigger( Style toStyle, TriggerBase triggerBase_From )
        {
            if ( triggerBase_From is EventTrigger )
            {
                EventTrigger eventTrigger_From = triggerBase_From as EventTrigger;
                for ( int i = 0; i < toStyle.Triggers.Count; i++ )
                {
                    EventTrigger eventTrigger = toStyle.Triggers[ i ] as EventTrigger;

                    // Event triggers match on the routed event plus SourceName, so the same event
                    // watched on two named elements stays as two triggers.
                    if ( eventTrigger != null && eventTrigger.RoutedEvent == eventTrigger_From.RoutedEvent && eventTrigger.SourceName == eventTrigger_From.SourceName )
                    {
                        toStyle.Triggers[ i ] = triggerBase_From;
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool TryMergeMultiTrigger( Style toStyle, TriggerBase triggerBase_From )
        {
            if ( triggerBase_From is MultiTrigger )
            {
                MultiTrigger multiTrigger_From = triggerBase_From as MultiTrigger;
                for ( int i = 0; i < toStyle.Triggers.Count; i++ )
                {
                    MultiTrigger multiTrigger = toStyle.Triggers[ i ] as MultiTrigger;

                    if ( multiTrigger != null && CheckIfMultiTriggersAreEqual( multiTrigger, multiTrigger_From ) )
                    {
                        toStyle.Triggers[ i ] = triggerBase_From;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The comparison ignores order. The condition counts must be equal, and then each target
        /// condition must find a source condition with the same property, value and SourceName.
        /// Conditions {A, B} and {B, A} therefore match.
        /// </summary>
        private static bool CheckIfMultiTriggersAreEqual( MultiTrigger multiTrigger_To, MultiTrigger multiTrigger_From )
        {
            if ( multiTrigger_To.Conditions.Count != multiTrigger_From.Conditions.Count )
                return false;
            for ( int conditionIndex_To = 0; conditionIndex_To < multiTrigger_To.Conditions.Count; conditionIndex_To++ )
            {
                bool hasMatchingCondition = false;
                Condition condition_To = multiTrigger_To.Conditions[ conditionIndex_To ];

                for ( int conditionIndex_From = 0; conditionIndex_From < multiTrigger_From.Conditions.Count; conditionIndex_From++ )
                {
                    Condition condition_From = multiTrigger_From.Conditions[ conditionIndex_From ];

                    if ( condition_To.Property == condition_From.Property && object.Equals( condition_To.Value, condition_From.Value ) && condition_To.SourceName == condition_From.SourceName )
                    {
                        hasMatchingCondition = true;
                        break;
                    }
                }

                if ( !hasMatchingCondition )
                    return false;
            }

            return true;
        }
    }
}
