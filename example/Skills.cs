// The skills' prefabs, each under its script's name, and the prefabs they spawn.
using System;
using Photon.Pun;
using UnityEngine;
using static Example.Editor;

namespace Example
{
    static class Skills
    {
        public static void Build()
        {
            for (int id = 1; id < Data.Skills.Length; id++)
            {
                var name = Data.Skills[id].prefab;
                var skill = Obj(name);
                skill.Add<PhotonView>();
                var set = (skillSet)skill.AddComponent(Type.GetType(name + ", Game"));
                set.skill_id = id;
                set.cooldownTime = 3;
                set.mana_use = 10;
                Register(skill);
            }
        }
    }
}
