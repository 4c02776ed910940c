/*
 * Declares the two option lists nested in ParaLink: the product range and the D50 particle sizes,
 * each member carrying the Label text it is shown with. Members take implicit integer values by
 * position. So a field of either type starts at its first member, and inserting a member shifts
 * the value of every member after it.
 */
using Ixtador;
using Ixtador.Slope.Reinforcement;

namespace Norrovan
{
    public partial class ParaLink
    {
        /// <summary>
        /// Every member has a case in GetTensileCapacity and in each particle-size branch of A3. A
        /// new member would reach their default branches and get 2.0 from each.
        /// </summary>
        public enum ParaLinkProduct
        {
            [Label("ParaLink 100")]
            PL100,

            [Label("ParaLink 150")]
            PL150,
           
            [Label("ParaLink 200")]
            PL200,
            
            [Label("ParaLink 250")]
            PL250,
            
            [Label("ParaLink 300")]
            PL300,
            
            [Label("ParaLink 350")]
            PL350,
            
            [Label("ParaLink 400")]
            PL400,
            
            [Label("ParaLink 450")]
            PL450,
            
            [Label("ParaLink 500")]
            PL500,
            
            [Label("ParaLink 550")]
            PL550,
            
            [Label("ParaLink 600")]
            PL600,
            
            [Label("ParaLink 650")]
            PL650,
            
            [Label("ParaLink 700")]
            PL700,
            
            [Label("ParaLink 750")]
            PL750,
            
            [Label("ParaLink 800")]
            PL800,
            
            [Label("ParaLink 850")]
            PL850,
         
            [Label("ParaLink 900")]
            PL900,
           
            [Label("ParaLink 950")]
            PL950,
        
            [Label("ParaLink 1000")]
            PL1000,

            [Label("ParaLink 1050")]
            PL1050,
         
            [Label("ParaLink 1100")]
            PL1100,
           
            [Label("ParaLink 1150")]
            PL1150,
          
            [Label("ParaLink 1200")]
            PL1200,
          
            [Label("ParaLink 1250")]
            PL1250,
          
            [Label("ParaLink 1300")]
            PL1300,
          
            [Label("ParaLink 1350")]
            PL1350,
            
            [Label("ParaLink 1500")]
            PL1500,
            
            [Label("ParaLink 1600")]
            PL1600,

        }

     
        /// <summary>
        /// A3 has explicit cases for the first three members; MistoGranular is handled by its
        /// default branch.
        /// </summary>
        public enum ParticleSizeType
        {
            [Label("0.15 mm (Silty Sand)")]
            SiltySand,

            [Label("1 mm (Concrete Sand)")]
            ConcreteSand,

            [Label("13 mm (Coarse Gravel)")]
            CoarseGravel,

            [Label("75 mm (Misto Granular)")]
            MistoGranular,
        }
    }
}
