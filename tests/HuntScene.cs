/*
 * A kill level's scene, beside the start's: the start's level scene plus a walkable area, a live
 * and a hide area for each kind of character, and character prefabs whose head and body are
 * organ targets. Kill levels load "Scene02" when they name no scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public static class HuntScene
{
    public static ShootingCharacters deer, bird;

    public static void Register(bool walkable = true, bool areas = true)
    {
        Engine.Compose(() =>
        {
            deer = Character("Deer", ShootingCharacters.CharactersType.Terrestrial);
            bird = Character("Bird", ShootingCharacters.CharactersType.Flying);
        });
        Engine.RegisterScene("Scene02", () =>
        {
            Scenes.LevelScene();
            if (walkable) NavMesh.AddWalkableArea(new Vector3(0, 0, 30), new Vector3(60, 0, 60));
            if (!areas) return;
            Area(ShootingCharactersArea.AreaType.Live, ShootingCharacters.CharactersType.Terrestrial, new Vector3(0, 0, 20), 0.01f);
            Area(ShootingCharactersArea.AreaType.Hide, ShootingCharacters.CharactersType.Terrestrial, new Vector3(0, 0, 40), 0.01f);
            Area(ShootingCharactersArea.AreaType.Live, ShootingCharacters.CharactersType.Flying, new Vector3(10, 0, 20), 0.01f);
            Area(ShootingCharactersArea.AreaType.Hide, ShootingCharacters.CharactersType.Flying, new Vector3(10, 0, 40), 0.01f);
        });
    }

    public static ShootingCharactersArea Area(ShootingCharactersArea.AreaType type, ShootingCharacters.CharactersType kind, Vector3 position, float size)
    {
        ShootingCharactersArea area = Scenes.New(type + "Area").AddComponent<ShootingCharactersArea>();
        area.areaType = type;
        area.charactersType = kind;
        area.transform.position = position;
        area.size = Vector3.one * size;
        return area;
    }

    static ShootingCharacters Character(string name, ShootingCharacters.CharactersType kind)
    {
        GameObject go = Scenes.Prefab(name);
        ShootingCharacters character = go.AddComponent<ShootingCharacters>();
        character.charactersType = kind;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        ShootingTarget head = Scenes.Add<ShootingTarget>("Head", go.transform);
        Scenes.Data(head, "m_organTargetType", ShootingOrganTargetType.Head);
        head.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
        ShootingTarget body = Scenes.Add<ShootingTarget>("Body", go.transform);
        Scenes.Data(body, "m_organTargetType", ShootingOrganTargetType.Body);
        body.transform.localPosition = new Vector3(0, -0.7f, 0);
        body.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 1.2f);
        return character;
    }

    /// <summary>A kill level of its own: the characters to spawn, the goal character and, when given, its fixed organ.</summary>
    public static GameLevel KillLevel(int[] starScores, ShootingCharacters goal, ShootingOrganTargetType? organ, params object[] spawns)
    {
        List<GameLevelSpawnData> list = new List<GameLevelSpawnData>();
        for (int i = 0; i < spawns.Length; i += 2)
            list.Add(Scenes.Data(new GameLevelSpawnData(), "m_characters", spawns[i], "m_spawnCount", spawns[i + 1]));
        GameLevel level = Scenes.Level("Kill", "m_goalType", ShootingGameGoalType.Kill, "m_isUnlock", true, "m_bulletLimit", 5, "starScores", starScores, "m_spawnDatas", list);
        Scenes.Data(level.killGoalData, "m_characters", goal, "m_isFixedOrgan", organ.HasValue, "m_fixedOrgan", organ ?? ShootingOrganTargetType.None);
        Scenes.LevelManager("KillLevels", new[] { level });
        return level;
    }
}
