/*
 * Plastic states are bit flags, each a distinct power of two, and a struct holds any combination
 * of them.
 */
using System;

namespace Ixtador
{
    [Flags]
    public enum PlasticState
    {
        None    = 0x0,
        Failed  = 0x01,
        Shear   = 0x02,
        Tension = 0x04,
        Cap     = 0x08,
        JointShear  = 0x10,
        JointTension = 0X20,
    }

    public struct PlasticStateSet
    {
        public PlasticStateSet(PlasticState a)
        {
            plasticStateSet_ = a;
        }
        public PlasticStateSet(PlasticState a, PlasticState b)
        {
            plasticStateSet_ = a | b;
        }
        public PlasticStateSet(PlasticState a, PlasticState b, PlasticState c)
        {
            plasticStateSet_ = a | b | c;
        }

        /// <summary>
        /// get is true only if every bit of state is set, so a combined state needs all of its
        /// parts and None is always true. set adds or clears those bits, so setting Shear and then
        /// Tension gives 0x06.
        /// </summary>
        public bool this [PlasticState state]
        {
            get
            {
                return (plasticStateSet_ & state) == state;
            }
            set
            {
                if (value)
                    plasticStateSet_ |= state;
                else
                    plasticStateSet_ &= ~state;
            }
        }

        public int ToInt()
        {
            return (int)plasticStateSet_;
        }

        private PlasticState plasticStateSet_;
    }
}
