// Stand-in for ScriptHookVDotNet (v2 API) and the game: entities, blips, models and the World
// that creates them. Everything lives in ScriptHost's in-memory world until it is deleted.
using System;
using GTA.Math;
using GTA.Native;

namespace GTA
{
    public enum BlipColor { White = 0, Red = 1, Green = 2, Blue = 3, Yellow = 5 }
    public enum BlipSprite { Standard = 1 }
    public enum VehicleLockStatus { None = 0, Unlocked = 1, Locked = 2 }
    public enum VehicleSeat { Driver = -1, Passenger = 0 }

    public class Model
    {
        public readonly string Name;

        public Model(string name)
        {
            Name = name;
        }

        public static implicit operator Model(string name) { return new Model(name); }

        public bool IsValid { get { return !string.IsNullOrEmpty(Name); } }
        public bool IsInCdImage { get { return IsValid; } }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// The timeout is ignored, and the model counts as loaded at once whenever its name is
        /// non-empty. In the game, Request only starts streaming, IsLoaded turns true later, and an
        /// unknown name never loads.
        /// </summary>
        public bool Request(int timeout)
        {
            IsLoaded = IsValid;
            return IsLoaded;
        }
    }

    public abstract class Entity
    {
        Vector3 position;
        Vector3 offset;

        public Model Model { get; internal set; }
        public Entity AttachedTo { get; private set; }
        public Vector3 Rotation { get; set; }
        public bool FreezePosition { get; set; }
        public bool HasCollision { get; set; }
        public bool IsAlive { get; set; }
        public bool IsDead { get { return !IsAlive; } }

        protected Entity()
        {
            IsAlive = true;
            HasCollision = true;
        }

        public Vector3 Position
        {
            get
            {
                if (AttachedTo == null)
                {
                    return position;
                }
                // The offset turns with the root's heading.
                double h = AttachedTo.Rotation.Z * System.Math.PI / 180.0;
                float c = (float)System.Math.Cos(h), s = (float)System.Math.Sin(h);
                // Only the root's heading turns the offset here, while the game applies the root's
                // full rotation.
                return AttachedTo.Position + new Vector3(offset.X * c - offset.Y * s, offset.X * s + offset.Y * c, offset.Z);
            }
            set
            {
                position = value;
            }
        }

        public float Heading
        {
            get { return Rotation.Z; }
            set { Rotation = new Vector3(Rotation.X, Rotation.Y, value); }
        }

        /// <summary>
        /// boneIndex is ignored here, whereas the game attaches to that bone of the root.
        /// </summary>
        public void AttachTo(Entity root, int boneIndex, Vector3 offset, Vector3 rotation)
        {
            AttachedTo = root;
            this.offset = offset;
            Rotation = rotation;
        }

        public void Detach()
        {
            position = Position;
            AttachedTo = null;
        }

        public void Delete()
        {
            ScriptHost.Entities.Remove(this);
        }
    }

    public class Prop : Entity
    {
    }

    public class Vehicle : Entity
    {
        public VehicleLockStatus LockStatus { get; set; }
    }

    public class Ped : Entity
    {
        public Ped()
        {
            Task = new Tasks();
            Weapons = new WeaponCollection();
        }

        public Tasks Task { get; private set; }
        public WeaponCollection Weapons { get; private set; }
        public Vehicle CurrentVehicle { get; private set; }

        public bool IsShooting
        {
            get { return this == ScriptHost.Player.Character && ScriptHost.Shots.Count > 0; }
        }

        /// <summary>
        /// Only the vehicle is recorded and its position copied once, so the ped does not move with
        /// the vehicle afterwards, unlike in the game.
        /// </summary>
        public void SetIntoVehicle(Vehicle vehicle, VehicleSeat seat)
        {
            CurrentVehicle = vehicle;
            Position = vehicle.Position;
        }
    }

    public class Tasks
    {
        public string Last { get; private set; }

        public void Cower(int duration) { Last = "cower"; }
        public void FightAgainstHatedTargets(float radius) { Last = "fight"; }
        public void UseMobilePhone(int duration) { Last = "phone"; }
    }

    public class WeaponCollection
    {
        public WeaponHash? Current { get; private set; }

        public void Give(WeaponHash weapon, int ammoCount, bool equipNow, bool isAmmoLoaded)
        {
            Current = weapon;
        }
    }

    public class Blip
    {
        public Vector3 Position { get; set; }
        public BlipSprite Sprite { get; set; }
        public BlipColor Color { get; set; }
        public string Name { get; set; }
        public bool IsShortRange { get; set; }
        public bool ShowRoute { get; set; }

        public void Remove()
        {
            ScriptHost.Blips.Remove(this);
        }
    }

    public static class World
    {
        static T Create<T>(T entity, Model model, Vector3 position, Vector3 rotation) where T : Entity
        {
            if (!model.IsValid)
            {
                return null;
            }
            entity.Model = model;
            entity.Position = position;
            entity.Rotation = rotation;
            ScriptHost.Entities.Add(entity);
            return entity;
        }

        public static Prop CreateProp(Model model, Vector3 position, Vector3 rotation, bool dynamic, bool placeOnGround)
        {
            return Create(new Prop(), model, position, rotation);
        }

        public static Ped CreatePed(Model model, Vector3 position, float heading)
        {
            return Create(new Ped(), model, position, new Vector3(0f, 0f, heading));
        }

        public static Vehicle CreateVehicle(Model model, Vector3 position, float heading)
        {
            return Create(new Vehicle(), model, position, new Vector3(0f, 0f, heading));
        }

        public static Blip CreateBlip(Vector3 position)
        {
            Blip blip = new Blip { Position = position, Sprite = BlipSprite.Standard };
            ScriptHost.Blips.Add(blip);
            return blip;
        }
    }
}
