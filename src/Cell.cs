/*
 * Stores up to 64 object references, each an index paired with an EntityType, in packed slots 0 to
 * num_objs - 1; unused slots hold -1 and NONE. Initialize must run first because it allocates the
 * arrays that Reset, Add and Remove use.
 */
namespace Evade
{
    public struct Cell
    {
        public const int MAX_OBJECTS = 64;

        public int num_objs;

        public int[] object_nums;

        public EntityType[] object_types;

        public void Initialize()
        {
            object_nums = new int[MAX_OBJECTS];
            object_types = new EntityType[MAX_OBJECTS];
            for (int i = 0; i < MAX_OBJECTS; i++)
            {
                object_nums[i] = -1;
                object_types[i] = EntityType.NONE;
            }
            num_objs = 0;
        }

        public void Reset()
        {
            for (int i = 0; i < MAX_OBJECTS; i++)
            {
                object_nums[i] = -1;
                object_types[i] = EntityType.NONE;
            }
            num_objs = 0;
        }

        /// <summary>
        /// Writes at index num_objs, so a 65th Add without a Remove in between throws
        /// IndexOutOfRangeException from the array write.
        /// </summary>
        public void Add(int obj_index, EntityType obj_type)
        {
            object_nums[num_objs] = obj_index;
            object_types[num_objs] = obj_type;
            num_objs += 1;
        }

        public void Remove(int obj_index, EntityType obj_type)
        {
            // A match needs both the index and the type. The last entry moves into the freed slot,
            // so order changes: removing A from [A, B, C] leaves [C, B].
            for (int i = 0; i < num_objs; i++)
            {
                if ((object_nums[i] == obj_index) && (object_types[i] == obj_type))
                {
                    object_nums[i] = object_nums[num_objs - 1];
                    object_types[i] = object_types[num_objs - 1];
                    object_nums[num_objs - 1] = -1;
                    object_types[num_objs - 1] = EntityType.NONE;

                    // object removed
                    num_objs -= 1;
                    return;
                }
            }

            //object not found
        }
    }
}
