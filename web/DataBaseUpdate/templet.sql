update YX_Template set yx_template_selectedflag=1 where yx_id=1
