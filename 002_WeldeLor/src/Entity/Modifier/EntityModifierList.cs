/*
 * Drives a list of entity modifiers against one target entity. OnUpdate steps each modifier and
 * has it write onto the target in list order, so a later modifier overrides an earlier one on the
 * same property; Reset rewinds all of them for replay.
 */
using WeldeLor.Engine.Handler;
using WeldeLor.Utilities.List;
using Microsoft.Xna.Framework;

namespace WeldeLor.Entity.Modifier
{
    public class EntityModifierList : SmartList<IEntityModifier>, IUpdateHandler
    {
        private IEntity targetEntity;

        public EntityModifierList(IEntity targetEntity) : base()
        {
            this.targetEntity = targetEntity;
        }

        public EntityModifierList(IEntity targetEntity, int listCapacity) : base(listCapacity)
        {
            this.targetEntity = targetEntity;
        }

        public void OnUpdate(GameTime gameTime)
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].OnUpdate(gameTime);
                this[i].ApplyModifier(this.targetEntity);
            }
        }

        public void Reset()
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].Reset();
            }
        }
    }
}
