using UnityEngine;
 
// A police officer: takes damage as pedestrians and AI cars do.
public class AiEnemy : AiManager
{
}
