using System;

namespace battle.dependence.entity
{
    /// <summary>
    /// Serializable, so Unity can store instances in inspector data.
    /// </summary>
    [System.Serializable]
    public class BattleEffectEntity
    {

        public int type;  //type: 1: show effect/damage, 2: buff damage

        /// <summary>
        /// thuoc tinh chi ra skill co tac dung buff (thu phap) hay khien cham (damage).
        /// anim: la anim effect chi ro skill ap dung len doi phuong/ ban than.
        /// number: chi ra muc do buff dc.
        /// infor: hau het se la sequencing cua turn
        /// percent: phan tram % xay ra skill. thong nhat = 100%
        /// opponent: chi ra vi tri tac dung skill, nguoi (0,2), hay quai (1,3) .
        /// </summary>
        public int effect_type;

        public int anim;

        public int percent;

        public int opponent;

        public int number;

        public int[] infor;
		
		public BattleEffectEntity(){}


        /// <summary>
        /// Builds a buff entry. anim drops 100 from ids of 100 or more, so 105 becomes 5 and 42
        /// stays 42. The percent argument is stored in infor[1], while the percent field is always
        /// set to 100.
        /// </summary>
        public BattleEffectEntity(int buffPoint, int percent, int turn)
        {
            anim = buffPoint < 100 ? buffPoint : buffPoint - 100;
            this.percent = 100;
            type = 2;
            effect_type = 2;
            infor = new int[]{ buffPoint, percent, turn };
        }

        /// <summary>
        /// These accessors are virtual wrappers over the public fields. Writing either the property
        /// or the field changes the same value.
        /// </summary>
        public virtual int Type
        {
            get
            {
                return type;
            }
            set
            {
                this.type = value;
            }
        }


        public virtual int Effect_type
        {
            get
            {
                return effect_type;
            }
            set
            {
                this.effect_type = value;
            }
        }


        public virtual int Anim
        {
            get
            {
                return anim;
            }
            set
            {
                this.anim = value;
            }
        }


        public virtual int Percent
        {
            get
            {
                return percent;
            }
            set
            {
                this.percent = value;
            }
        }


        public virtual int Opponent
        {
            get
            {
                return opponent;
            }
            set
            {
                this.opponent = value;
            }
        }


        public virtual int Number
        {
            get
            {
                return number;
            }
            set
            {
                this.number = value;
            }
        }


        public virtual int[] Infor
        {
            get
            {
                return infor;
            }
            set
            {
                this.infor = value;
            }
        }
    }
}
